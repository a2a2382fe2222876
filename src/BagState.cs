/// <summary>
/// Three bag states, numbered in order: 上升 is 0, 下降 is 1, 满 is 2.
/// </summary>
public enum BagState { 上升,下降,满}
