/*
 * Runs a list of tasks for the mission that MissionManager reports as current, and does anything
 * only in mission mode. Start makes sure a task exists and activates it. Progress sends events to
 * the active task, and NextTask advances through the list. The reached task index is stored in
 * PlayerPrefs under a key built from the object's name.
 */
using System.Collections.Generic;
using UnityEngine;


public class Mission : MonoBehaviour
{
    private static Mission instance;
    public static Mission Instance
    {
        get
        {
            // Returns the manager's current mission, not the static field.
            return MissionManager.Instance.currentMission;
        }
    }
    public bool generate;
    public bool launchNext;
    public List<Task> tasks;

    public int currentTask;

    public int winReward;

    public static bool Progress(TaskType progressType, int count)
    {
        if (MissionManager.Instance == null) return false;
        if (!MissionManager.Instance.missionMode) return false;
        if (Instance.currentTask < Instance.tasks.Count)
        {
            return Instance.tasks[Instance.currentTask].SetProgress(progressType, count);
        }
        return false;
    }


    private GamePrefabs gamePrefabs;
    void Start()
    {
        if (MissionManager.Instance.missionMode)
        {
            gamePrefabs = GamePrefabs.Instance;
            if (generate) Generate();

            currentTask = 0;
            if (currentTask >= tasks.Count)
            {
                // Example: with an empty list and a roll under 0.2, index 1 is saved. The loop
                // then generates two tasks, and tasks[1] is activated.
                if (Random.value < 0.2f)
                {
                    currentTask = 1;
                    PlayerPrefs.SetInt("Mission_" + gameObject.name + "_progress", 1);
                }
                while (currentTask >= tasks.Count)
                {
                    Generate();
                }
            }
            tasks[currentTask].Activate();
        }
    }

    public void Restart()
    {
        PlayerPrefs.SetInt("Mission_" + gameObject.name + "_progress", 0);
    }

    private void Generate()
    {

        int level = PlayerPrefs.GetInt("difficulty", 1);

        TaskType lt = TaskType.None;
        TaskType t = TaskType.None;

        while (t == TaskType.None || t == lt)
        {
            t = MissionManager.Instance.availableTasks.RandomItem();
        }
        // Task strength is the integer square root of the difficulty: 1 gives 1, 4 and 8 give 2,
        // and 9 gives 3.
        tasks.Add(new Task(t, (int)Mathf.Sqrt(level)));//difficult mult

        lt = t;


    }


    public void NextTask()
    {



        currentTask++;
        PlayerPrefs.SetInt("Mission_" + gameObject.name + "_progress", currentTask);

        // Without launchNext, a single Generate adds exactly the one task the new index needs.
        if (currentTask >= tasks.Count)
        {
            if (launchNext)
            {
                PlayerPrefs.SetInt("Mission_" + gameObject.name + "_progress", 0);
                MissionManager.Instance.NextMission();
                return;
            }
            else Generate();
        }

        tasks[currentTask].Activate();

    }


}
