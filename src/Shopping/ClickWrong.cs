namespace Shopping
{
    /// <summary>
    /// Counts the wrong drops in a row.
    /// </summary>
    public class ClickWrong : Singleton<ClickWrong>
    {
        /// <summary>Wrong drops since the last right one.</summary>
        public int fruitNum;
    }
}
