using UnityEngine;

public class RatePromptOnStart : MonoBehaviour {
/// <summary>
/// Unity calls Start once per enabled component, so this attempts the prompt once per load.
/// </summary>
void Start()
	{
		UniRate.Instance.PromptIfNetworkAvailable();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
