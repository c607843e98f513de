/*
 * Each frame writes the scores, crystals or xp count into the Text on this object. It reads
 * GameManager if one existed at Start, otherwise MenuManager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR
{
    public class CounterUpdater : MonoBehaviour
    {
        public CounterType counterType;

        MenuManager mm;
        GameManager gm;

        bool isGame;

        Text text;

        void Start()
        {
            mm = UnityEngine.Object.FindObjectOfType<MenuManager>();
            gm = FindObjectOfType<GameManager>();
            // Decided once at Start, so a GameManager that appears later is not picked up.
            if (gm != null)
            {
                isGame = true;
            }
            text = GetComponent<Text>();
        }

        void Update()
        {
            // Any other counterType leaves the text unchanged.
            if (counterType == CounterType.Scores)
            {
                text.text = !isGame ? mm.scores.ToString() : gm.scores.ToString();
            }

            else if (counterType == CounterType.Crystals)
            {
                text.text = !isGame ? mm.crystals.ToString() : gm.crystals.ToString();
            }

            else if (counterType == CounterType.Xp)
            {
                text.text = !isGame ? mm.xp.ToString() : gm.xp.ToString();
            }
        }
    }
}
