/// <summary>
/// The snacks on the supermarket's shelves; the image tables follow this order.
/// </summary>
public enum SnackType
{
    零食1,
    零食2,
    零食3,
    零食4,
    None
}
