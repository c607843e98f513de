/*
 * A row read from a cloud sheet by AbilitiesShop: a display name and up to ten level prices.
 * Prices collects level1 onward and stops at the first value that is zero or negative, so later
 * columns are ignored. For example, 100, 250, 0, 900 gives [100, 250], and ten positive values
 * give ten entries.
 */
using System.Collections.Generic;

[System.Serializable]
public class UpgradableCloudData {
	public string name;
	public int level1;
	public int level2;
	public int level3;
	public int level4;
	public int level5;
	public int level6;
	public int level7;
	public int level8;
	public int level9;
	public int level10;

	public int[] Prices () {
		List<int> result = new List<int> ();
		if (level1 > 0)
			result.Add (level1);
		else
			return result.ToArray ();
		if (level2 > 0)
			result.Add (level2);
		else
			return result.ToArray ();
		if (level3 > 0)
			result.Add (level3);
		else
			return result.ToArray ();
		if (level4 > 0)
			result.Add (level4);
		else
			return result.ToArray ();
		if (level5 > 0)
			result.Add (level5);
		else
			return result.ToArray ();
		if (level6 > 0)
			result.Add (level6);
		else
			return result.ToArray ();
		if (level7 > 0)
			result.Add (level7);
		else
			return result.ToArray ();
		if (level8 > 0)
			result.Add (level8);
		else
			return result.ToArray ();
		if (level9 > 0)
			result.Add (level9);
		else
			return result.ToArray ();
		if (level10 > 0)
			result.Add (level10);
		return result.ToArray ();
	}
}
