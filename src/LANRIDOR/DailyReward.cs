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
        /// Days since the first start (kept under "firstDay"), round the number of images.
        /// </summary>
        void GetCurrentDay()
        {
            int today = (int)(System.DateTime.Today.Ticks / System.TimeSpan.TicksPerDay);
            if (!PlayerPrefs.HasKey("firstDay")) PlayerPrefs.SetInt("firstDay", today);
            currentDay = (today - PlayerPrefs.GetInt("firstDay")) % dayImages.Length;
        }

        void Start()
        {
            GetCurrentDay();
            // Needs dayImages to hold at least currentDay + 1 entries.
            todayImage.sprite = dayImages[currentDay].sprite;
        }
    }
}
