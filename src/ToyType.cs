/// <summary>
/// The toys on the supermarket's shelves; the image tables follow this order.
/// </summary>
public enum ToyType
{
    玩具1,
    玩具2,
    玩具3,
    玩具4,
    None
}
