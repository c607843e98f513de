using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR
{
    /// <summary>
    /// The game scene's manager: money, the game state, the first tutorial and on-screen messages.
    /// On start it sets up the shop, loads the balance data and shows the money.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        private static GameManager instance;

        /// <summary>
        /// Found lazily with FindObjectOfType on first use.
        /// </summary>
        public static GameManager Instance { get { if (instance == null) instance = FindObjectOfType<GameManager>(); return instance; } }

        /// <summary>
        /// The balance sheet's id; null means no sheet is read. Set by the host.
        /// </summary>
        public static string balanceSheetId;

        public enum GameState
        {
            Play,
            Tutorial,
            Lose
        }

        public GameState state;

        /// <summary>
        /// The AngryAnimals mode: records are counted and the run's reward is paid at death.
        /// </summary>
        public bool IsAngryAnimal;

        /// <summary>
        /// Set from the balance sheet by CloudHelper.
        /// </summary>
        public int standartReward;
        public int paidVersionStartMoney;

        public Transform mapMarksContainer;

        /// <summary>
        /// Shown on the first start; it calls ExitTutorial when its last panel is passed.
        /// </summary>
        public Tutorial tutorial;

        public Text infoText;

        /// <summary>
        /// Read from PlayerPrefs at start; nothing in the game changes them.
        /// </summary>
        public int scores;
        public int crystals;
        public int xp;

        private const float infoDuration = 3;
        private Coroutine infoCoroutine;

        void Start()
        {
            // The shop may sit inactive under this object, where FindObjectOfType cannot see it.
            ShopController shop = ShopController.Instance;
            if (shop == null)
                shop = GetComponentInChildren<ShopController>(true);
            if (shop != null)
                shop.Initialize();

            if (CloudHelper.Instance != null)
                CloudHelper.Instance.LoadData();

            UIController.Instance.SetMoney(PlayerPrefs.GetInt("money"));

            scores = PlayerPrefs.GetInt("scores");
            crystals = PlayerPrefs.GetInt("crystals");
            xp = PlayerPrefs.GetInt("xp");

            // The state is set first, so the tutorial remembers Tutorial and leaves through ExitTutorial.
            if (tutorial != null && PlayerPrefs.GetInt("tutorialShown") == 0)
            {
                state = GameState.Tutorial;
                tutorial.gameObject.SetActive(true);
            }
        }

        public void AddMoney(int amount)
        {
            SaveMoney(PlayerPrefs.GetInt("money") + amount);
        }

        /// <summary>
        /// Spends the price and returns true only when there is enough money.
        /// </summary>
        public bool Buy(int price)
        {
            int money = PlayerPrefs.GetInt("money");
            if (money < price)
                return false;

            SaveMoney(money - price);
            return true;
        }

        void SaveMoney(int money)
        {
            PlayerPrefs.SetInt("money", money);
            UIController.Instance.SetMoney(money);
        }

        /// <summary>
        /// Entering Lose ends the run once; in the AngryAnimals mode the lose panel shows the totals
        /// and the reward is paid.
        /// </summary>
        public void SetGameState(GameState newState)
        {
            bool runEnds = newState == GameState.Lose && state != GameState.Lose;
            state = newState;

            if (runEnds && IsAngryAnimal)
            {
                RecordsCounter.Instance.ShowTotalRecords();
                AddMoney((int)RecordsCounter.Instance.killedReward);
            }
        }

        /// <summary>
        /// Ends the first tutorial: time runs again, the tutorial hides and is not shown again.
        /// </summary>
        public void ExitTutorial()
        {
            Time.timeScale = 1;
            tutorial.gameObject.SetActive(false);
            state = GameState.Play;
            PlayerPrefs.SetInt("tutorialShown", 1);
        }

        /// <summary>
        /// Shows the message for infoDuration seconds of game time; a newer message replaces it.
        /// </summary>
        public void ShowInfo(string message)
        {
            if (infoCoroutine != null)
                StopCoroutine(infoCoroutine);

            infoCoroutine = StartCoroutine(InfoCoroutine(message));
        }

        IEnumerator InfoCoroutine(string message)
        {
            infoText.text = message;
            infoText.gameObject.SetActive(true);

            yield return new WaitForSeconds(infoDuration);

            infoText.gameObject.SetActive(false);
        }
    }
}
