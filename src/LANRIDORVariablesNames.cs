/*
 * Holds one shared string key, IN_SHOP, whose value matches its name.
 */
using UnityEngine;


public static class LANRIDORVariablesNames 
{
	public static string IN_SHOP = "IN_SHOP";
}
