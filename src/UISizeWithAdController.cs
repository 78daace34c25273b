/*
 * Shrinks its game object and shifts it up while the game manager reports ads as enabled, and
 * restores the original scale and shifts it back down when ads turn off. A two-value state guards
 * each change, so a repeated notification can't apply the shift twice. Both the scale and the
 * shift are multiplied by a factor chosen once at init from the screen's aspect ratio.
 */
using UnityEngine;

public class UISizeWithAdController : MonoBehaviour
{
    private enum ObjectScaleState
    {
        state_NotScaled,
        state_Scaled
    }
    [SerializeField] private Vector3 scaleVector = new Vector3(0.9f, 0.9f, 0.9f);
    [SerializeField] private float scaleDY = 50f;
    
    /// <summary>
    /// Stays 1 when the aspect ratio is not within 0.08 of any of the four proportions.
    /// </summary>
    private float scaleFactor = 1f;
    
    private ObjectScaleState scaleState;
    private GameObject scaleObject;
    private Vector3 baseScale;
    private bool wasInit;

    private float scaleProportion1 = 1.3f; 
    private float scaleProportion2 = 1.5f;
    private float scaleProportion3 = 1.6f;
    private float scaleProportion4 = 1.7f;

    private EscapeEngine.GameManager manager;

    void Start()
    {
        Init();
    }

    void OnDestroy()
    {
        if(manager != null && !manager.Equals(null))
        {
            manager.OnAdChanged -= CheckAdAndScaleIfNeed;
        }
    }

    void OnEnable()
    {
        Init();
        CheckAdAndScaleIfNeed();
    }

    void Init()
    {
        if(wasInit)
        {
            return;
        }

        scaleObject = gameObject;
        manager = MonoSingleton<EscapeEngine.GameManager>.Instance;
        // Captured at init before any scaling happens, so it is the scale restored when ads turn
        // off.
        baseScale = scaleObject.transform.localScale;
        scaleState = ObjectScaleState.state_NotScaled;
        SetScreenProportions();
        manager.OnAdChanged += CheckAdAndScaleIfNeed;
        wasInit = true;
    }

    void CheckAdAndScaleIfNeed()
    {
        if (manager.bIsAdsEnabled && scaleState == ObjectScaleState.state_NotScaled)
        {
            // The new scale is scaleVector times the factor, not a fraction of baseScale. With a
            // factor of 1.15 and the default vector, each axis becomes 0.9 × 1.15 = 1.035, and the
            // object moves up 50 × 1.15 = 57.5 units.
            scaleObject.transform.localScale = scaleVector * scaleFactor;
            scaleObject.transform.localPosition += (Vector3.up * scaleDY)*scaleFactor;
            scaleState = ObjectScaleState.state_Scaled;
        }
        else if (!manager.bIsAdsEnabled && scaleState == ObjectScaleState.state_Scaled)
        {
            scaleObject.transform.localScale = baseScale;
            // The downward move uses the same factor, which doesn't change after init, so it
            // cancels the earlier upward move exactly.
            scaleObject.transform.localPosition += (Vector3.down * scaleDY)*scaleFactor;
            scaleState = ObjectScaleState.state_NotScaled;
        }
    }

    void SetScreenProportions()
    {
        // Proportions are tested in order and the first one within 0.08 wins. For example,
        // 1920x1080 gives 1.778, which is 0.078 from 1.7, so the factor is 1.0; 1024x768 gives
        // 1.333, so the factor is 1.2; 1.55 is close to both 1.5 and 1.6 and gets 1.15.
        float currentScreenProportion = (float)Screen.width / Screen.height;
        
        if (Mathf.Abs(currentScreenProportion - scaleProportion1) <= 0.08f)
        {
            scaleFactor = 1.2f;
        }
        else if (Mathf.Abs(currentScreenProportion - scaleProportion2) <= 0.08f)
        {
            scaleFactor = 1.15f;
        }
        else if (Mathf.Abs(currentScreenProportion - scaleProportion3) <= 0.08f)
        {
            scaleFactor = 1.05f;
        }
        else if (Mathf.Abs(currentScreenProportion - scaleProportion4) <= 0.08f)
        {
            scaleFactor = 1.0f;
        }
    }
}
