namespace Shopping
{
    /// <summary>
    /// Base of the managers of a supermarket area, found through HelperSingleton.
    /// </summary>
    public class BaseSubSceneManager : HelperSingleton<BaseSubSceneManager>
    {
    }
}
