namespace ShootCanGame
{
    /// <summary>
    /// Whether a level is spawning cans; fallen cans count only while None.
    /// </summary>
    public enum SpawnState
    {
        None,
        Yes,
        Return
    }
}
