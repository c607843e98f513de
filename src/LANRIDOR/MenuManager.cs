using UnityEngine;

namespace LANRIDOR
{
    /// <summary>
    /// The menu scene's manager. Holds the counters as the game saved them, for CounterUpdater.
    /// </summary>
    public class MenuManager : MonoBehaviour
    {
        public int scores;
        public int crystals;
        public int xp;

        void Awake()
        {
            scores = PlayerPrefs.GetInt("scores");
            crystals = PlayerPrefs.GetInt("crystals");
            xp = PlayerPrefs.GetInt("xp");
        }
    }
}
