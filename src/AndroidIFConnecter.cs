using UnityEngine;

/// <summary>
/// The game's connecter to its Android side: each call runs the Java method of the same name on the
/// current activity.
/// </summary>
public class AndroidIFConnecter
{
    public static AndroidIFConnecter Instance = new AndroidIFConnecter();

    public void MoreGame()
    {
        CallActivity("MoreGame");
    }

    public void ExitGame()
    {
        CallActivity("ExitGame");
    }

    private void CallActivity(string methodName)
    {
        using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            activity.Call(methodName);
        }
    }
}
