/*
 * Runs a tabbed shop as a single instance. Initialize registers it and prepares every tab panel,
 * shop item and paid tab under it. Enabling the shop opens the first tab. Switching tabs hides all
 * panels, closing whichever one was active, then shows and opens the chosen panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour
{
	private static ShopController instance;
	private bool initialized = false;
	/// <summary>
	/// Falls back to searching the scene when Initialize has not set the instance yet.
	/// </summary>
	public static ShopController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<ShopController>();
			}

			return instance;
		}
	}

    public void Initialize()
    {
        if (!initialized)
        {
            // A second controller logs and returns before initialized is set, so it stays
            // uninitialized.
            if (instance != null && instance != this)
            {
                Debug.Log("Больше одного магазина, ахтунг!");
                return;
            }
            instance = this;

            foreach (var t in tabs)
                t.panel.Initialize();
            initialized = true;
            var items = GetComponentsInChildren<ShopItem>(true);
            foreach (var i in items)
            {
                i.Initialize();
            }
            var paidtabs = GetComponentsInChildren<PaidTab>(true);
            foreach (var pt in paidtabs)
            {
                pt.Initialize();
            }
        }
    }

	[System.Serializable]
	public class Tab
	{
		[HideInInspector]
		public string name;
		public ShopPanel panel;
		public Image button;
	}

	[HideInInspector]
	public int selectedTab;
	public Tab[] tabs;

	[Space(10)]
	public Sprite activeTabSprite;
	public Sprite inactiveTabSprite;
	public BuyTabScreen buyTabScreen;
	void OnEnable()
	{
		SelectTab(0); 
		LANRIDORFlurry.Instance.pSetEventStr("Shop");
	}

	public void SelectTab(int index)
	{
		var pc = tabs [index].button.GetComponentInChildren<PaidTab> ();

		// For an unbought paid tab, the buy screen gets the previously selected index, yet the
		// switch below still happens.
		if (pc != null && !pc.bought)
		{
			buyTabScreen.Show (pc, selectedTab);
		}

		foreach (var t in tabs)
		{
			if (t.panel.gameObject.activeSelf)
			{
				t.panel.OnClose();
			}
			t.panel.gameObject.SetActive(false);
			t.button.sprite = inactiveTabSprite;
		}
		tabs[index].panel.gameObject.SetActive(true);
		tabs[index].button.sprite = activeTabSprite;
		tabs[index].panel.OnOpen();
		selectedTab = index;
	}
}
