// Plain stand-in for the ad SDK's native ad helper, written for this project: no ad is ever shown.

/// <summary>
/// The native and forced ads; shows nothing.
/// </summary>
public class ShowNativeAD
{
    /// <summary>
    /// The one helper.
    /// </summary>
    public static ShowNativeAD Instance = new ShowNativeAD();

    public static bool timerLock;

    public static bool isAlreadyShowADinGameScene;

    /// <summary>
    /// Would prepare the native ad.
    /// </summary>
    public void JustInit()
    {
    }

    /// <summary>
    /// Would show the forced ad after a delay.
    /// </summary>
    public void DelayInvokeAppodeal()
    {
    }
}
