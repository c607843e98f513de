/// <summary>
/// The events a mission task counts. None is never drawn for a task.
/// </summary>
public enum TaskType
{
    None,
    Eat,
    KillPeacefulAnimal,
    KillPredator,
    KillBoss,
    FindFemale,
    GetChildToAGroup
}
