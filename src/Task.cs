/// <summary>
/// One step of a mission: count events of one type until the goal, count × multiplier, is reached.
/// </summary>
[System.Serializable]
public class Task
{
    public TaskType type;
    /// <summary>
    /// The goal before the multiplier scales it.
    /// </summary>
    public int count = 1;
    public int multiplier = 1;
    public int progress;

    public Task()
    {
    }

    public Task(TaskType type, int multiplier)
    {
        this.type = type;
        this.multiplier = multiplier;
    }

    /// <summary>
    /// Makes this the task shown in MissionManager's task text.
    /// </summary>
    public void Activate()
    {
        MissionManager.Instance.taskText.text = type + " " + progress + "/" + count * multiplier;
    }

    /// <summary>
    /// Counts events of this task's type and returns whether they counted. Reaching the goal moves
    /// the current mission to its next task.
    /// </summary>
    public bool SetProgress(TaskType progressType, int amount)
    {
        if (progressType != type)
            return false;

        progress += amount;
        Activate();

        if (progress >= count * multiplier)
            Mission.Instance.NextTask();

        return true;
    }
}
