namespace LANRIDOR
{
    /// <summary>
    /// The value a CounterUpdater shows.
    /// </summary>
    public enum CounterType
    {
        Scores,
        Crystals,
        Xp
    }
}
