namespace Shopping
{
    /// <summary>
    /// What a bought food is packed in.
    /// </summary>
    public enum PurchaseType
    {
        塑料袋,
        零食袋子,
        篮子
    }
}
