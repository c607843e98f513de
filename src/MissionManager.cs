using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the missions under it, one at a time: the current one is active and the others wait
/// inactive.
/// </summary>
public class MissionManager : MonoBehaviour
{
    private static MissionManager instance;

    /// <summary>
    /// Found lazily with FindObjectOfType; null when the scene has no manager.
    /// </summary>
    public static MissionManager Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<MissionManager>();
            return instance;
        }
    }

    public bool missionMode;
    public Mission currentMission;
    /// <summary>
    /// The types generated tasks are drawn from.
    /// </summary>
    public TaskType[] availableTasks;
    /// <summary>
    /// Shows the current task.
    /// </summary>
    public Text taskText;

    /// <summary>
    /// Pays the finished mission's winReward and starts the next child mission. After the last one
    /// the current mission stays.
    /// </summary>
    public void NextMission()
    {
        LANRIDOR.GameManager.Instance.AddMoney(currentMission.winReward);

        Mission[] missions = GetComponentsInChildren<Mission>(true);
        int next = System.Array.IndexOf(missions, currentMission) + 1;
        if (next < missions.Length)
        {
            currentMission.gameObject.SetActive(false);
            currentMission = missions[next];
            currentMission.gameObject.SetActive(true);
        }
    }
}
