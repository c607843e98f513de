/*
 * Holds a parent animal, a progress value and a spawn count (default one) as plain inspector
 * fields.
 */
using UnityEngine;

public class AlliesSpawner : MonoBehaviour
{
    public Animal parentAnimal;
    public float currentProgress;
    public int spawnCount = 1;
}
