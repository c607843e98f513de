using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the rewards for in-game actions by name; CloudHelper sets them from the balance sheet.
/// </summary>
public class GameRewardsController : MonoBehaviour
{
    private static GameRewardsController instance;

    public static GameRewardsController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameRewardsController>();
            }
            return instance;
        }
    }

    [System.Serializable]
    public class Reward
    {
        public string name;
        public int value;

        public Reward()
        {
        }

        public Reward(string name, int value)
        {
            this.name = name;
            this.value = value;
        }
    }

    public List<Reward> rewards;
}
