// Plain stand-in for the ad SDK's native ad helper, written for this project: no ad is ever shown.

/// <summary>The native and forced ads; shows nothing.</summary>
public class ShowNativeAD
{
    public static ShowNativeAD Instance = new ShowNativeAD();

    public static bool timerLock;

    public static bool isAlreadyShowADinGameScene;

    public void JustInit()
    {
    }

    public void DelayInvokeAppodeal()
    {
    }
}
