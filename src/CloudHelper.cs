/*
 * Copies balance values from the cloud sheet at GameManager.balanceSheetId into the game at
 * runtime. LoadData is the entry point: it skips everything when the sheet id is null, writes food
 * rows into prefabs only when loadFoodParameters is set, then applies two shop values to
 * GameManager, and always ends by calling LoadGameRewards. LoadGameRewards merges the "Rewards"
 * sheet into GameRewardsController's reward list. Every lookup matches rows by exact,
 * case-sensitive name; a row with no match is ignored, except in the rewards sheet.
 */
using System;
using System.Collections.Generic;
using LANRIDOR;
using UnityEngine;

[System.Serializable]
public class FoodCloudData
{
    /// <summary>
    /// Must equal a prefab's object name exactly to be applied.
    /// </summary>
    public string name;
    public float health;
    public float satiety;
    public bool isSpecial;

    public FoodCloudData()
    {
    }
}

/// <summary>
/// Вспомогательный класс для работы с облаком. Получает значения еды, очков, цен на магазин из таблиц и устанавливает все параметры
/// </summary>
public class CloudHelper : MonoBehaviour
{
    private static CloudHelper instance;

    /// <summary>
    /// Found with FindObjectOfType on first access and then cached; stays null if the scene has no
    /// CloudHelper, so the next access searches again.
    /// </summary>
    public static CloudHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CloudHelper>();
            }
            return instance;
        }
    }

    [Header("Подгрузка значений еды из облака в префабы. Меняет префабы!")]
    public bool loadFoodParameters; //подгружает в префабы еды из облака значения здоровья и сытости. Меняет префабы!
    public List<Food> foodPrefabs;

    /// <summary>
    /// Загружает данные о еде из облака и ставит их в соответствующие публичные поля префабов
    /// </summary>
	public void LoadData()
    {
        // A null id stops all loading, including the rewards merge at the end.
        if (GameManager.balanceSheetId == null)
            return;

        if (loadFoodParameters)
        {
            FoodCloudData[] foods = LANRIDORCloud.ReadSheet<FoodCloudData>(GameManager.balanceSheetId, "Food");
            if (foods != null)
            {
                foreach (FoodCloudData foodCloudData in foods)
                {
                    // Find returns the first prefab with that name; if the sheet repeats a name,
                    // the later row overwrites the earlier one.
                    Food food = foodPrefabs.Find(o => o.name.Equals(foodCloudData.name));
                    if (food != null)
                    {
                        food.healthRestore = foodCloudData.health;
                        food.satietyRestore = foodCloudData.satiety;
                        food.isSpecial = foodCloudData.isSpecial;
                    }
                }
            }
        }

        BaseCloudData[] shopData = LANRIDORCloud.ReadSheet<BaseCloudData>(GameManager.balanceSheetId, "ShopParameters");
        if (shopData != null)
        {
            List<BaseCloudData> list = new List<BaseCloudData>(shopData);
            if (list != null)
            {
                // Only the rows named "REWARD" and "AMAZON" are read; a missing row leaves the
                // current GameManager value unchanged.
                BaseCloudData reward = list.Find(o => o.name.Equals("REWARD"));
                if (reward != null)
                {
                    GameManager.Instance.standartReward = reward.value;
                }

                BaseCloudData amazon = list.Find(o => o.name.Equals("AMAZON"));
                if (amazon != null)
                {
                    GameManager.Instance.paidVersionStartMoney = amazon.value;
                }
            }
        }

        LoadGameRewards();
    }

    /// <summary>
    /// Загружает цены за внутриигровые действия из таблицы
    /// </summary>
    public void LoadGameRewards()
    {
        BaseCloudData[] rawRewards = LANRIDORCloud.ReadSheet<BaseCloudData>(GameManager.balanceSheetId, "Rewards");
        if (rawRewards != null)
        {
            // The controller's own list is edited in place, so its changes need no write-back.
            List<GameRewardsController.Reward> localRewards = GameRewardsController.Instance.rewards;
            foreach (BaseCloudData rawReward in rawRewards)
            {
                // Known names get their value replaced, and unknown names are appended. For
                // example, a sheet row ("Bonus", 5) that is not in the list adds new
                // Reward("Bonus", 5).
                GameRewardsController.Reward localReward = localRewards.Find(o => o.name.Equals(rawReward.name));
                if (localReward != null)
                {
                    localReward.value = rawReward.value;
                }
                else
                {
                    localRewards.Add(new GameRewardsController.Reward(rawReward.name, rawReward.value));
                }
            }
        }
    }
}
