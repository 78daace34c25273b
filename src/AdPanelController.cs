/*
 * Shows or hides the ad banner background each time the shared game manager reports an ad change.
 * It subscribes to that event once and unsubscribes when destroyed.
 */
using UnityEngine;

public class AdPanelController : MonoBehaviour
{
    [SerializeField] private UISprite adBanerBG;

    private EscapeEngine.GameManager manager;
    bool wasInit;

    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        // Unity runs OnEnable before Start, so Init is called from both places; wasInit keeps the
        // handler from being subscribed twice.
        Init();
        UpdateAdState();
    }

    void OnDestroy()
    {
        if (manager != null && !manager.Equals(null))
        {
            manager.OnAdChanged -= UpdateAdState;
        }
    }

    void Init()
    {
        if (wasInit)
        {
            return;
        }

        manager = MonoSingleton<EscapeEngine.GameManager>.Instance;
        manager.OnAdChanged += UpdateAdState;
        wasInit = true;
    }

    void UpdateAdState()
    {
        if(manager.bIsAdsEnabled)
        {
            adBanerBG.topAnchor.absolute = 100;
            adBanerBG.enabled = true;
            adBanerBG.UpdateAnchors();
        }
        else
        {
            // The anchor is moved while the sprite is still enabled and only then hidden; the
            // other branch enables the sprite before updating its anchors.
            adBanerBG.topAnchor.absolute = -3;
            adBanerBG.UpdateAnchors();
            adBanerBG.enabled = false;
        }
    }
}
