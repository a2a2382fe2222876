namespace ShootCanGame
{
    /// <summary>
    /// The kind of can a spawn node makes.
    /// </summary>
    public enum CansType
    {
        normalCans,
        iceCans
    }
}
