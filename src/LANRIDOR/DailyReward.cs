using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR
{
    public class DailyReward : MonoBehaviour
    {
        public Image[] dayImages;
        public Image todayImage;

        public int currentDay = 0;

        /// <summary>
        /// Always resets to day zero, so the first image is the one shown.
        /// </summary>
        void GetCurrentDay()
        {
            currentDay = 0;
        }

        void Start()
        {
            GetCurrentDay();
            // Needs dayImages to hold at least currentDay + 1 entries.
            todayImage.sprite = dayImages[currentDay].sprite;
        }
    }
}
