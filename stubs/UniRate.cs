// Stand-in for the UniRate plug-in, whose rate prompt is a native dialog: it logs that it prompts.
using UnityEngine;

public class UniRate
{
    public static readonly UniRate Instance = new UniRate();

    public void PromptIfNetworkAvailable()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Debug.Log("UniRate: asks the player to rate the game");
        }
    }
}
