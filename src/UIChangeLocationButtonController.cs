/*
 * Drives a back button that pops the current location. It subscribes to location switches in Awake
 * and starts hidden. It stays hidden on root locations and is shown when a non-root location
 * becomes current. Its vertical anchor offset depends on GameManager.bIsAdsEnabled and is
 * re-checked on every enable and on each OnAdChanged event.
 */
using UnityEngine;

using EscapeEngine;

public class UIChangeLocationButtonController : MonoBehaviour
{
    private LocationManager _locationManager;
    private GameManager manager;
    private bool wasInit = false;

    public void Awake()
    {
        _locationManager = MonoSingleton<LocationManager>.Instance;
        // Subscribing before hiding lets the inactive button still receive switch events and
        // reactivate itself.
        _locationManager.OnSwitchLocationEvent += HandleOnSwitchLocationEvent;
        gameObject.SetActive(false);
    }

    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        // Both Start and OnEnable call Init, and the wasInit guard keeps OnAdChanged subscribed
        // only once.
        Init();
        CheckAdDY();
    }

    public void OnDestroy()
    {
        if (_locationManager != null)
        {
            _locationManager.OnSwitchLocationEvent -= HandleOnSwitchLocationEvent;
        }
        // Equals(null) skips a GameManager that Unity has already destroyed.
        if (this.manager != null && !manager.Equals(null))
        {
            this.manager.OnAdChanged -= CheckAdDY;
        }
    }

    public void OnClick()
    {
        _locationManager.PopLocation();
    }

    private void HandleOnSwitchLocationEvent(Location location)
    {
        if (location.IsRoot)
        {
            gameObject.SetActive(false);
        }
        else if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    private void Init()
    {
        if (wasInit)
        {
            return;
        }

        manager = MonoSingleton<GameManager>.Instance;
        manager.OnAdChanged += CheckAdDY;
        wasInit = true;
    }

    private void CheckAdDY()
    {
        // The y offset is 140 with ads enabled and 50 without, and x keeps its authored value.
        if (MonoSingleton<GameManager>.Instance.bIsAdsEnabled)
        {
            Vector2 position = GetComponent<UIAnchor>().pixelOffset;
            position.y = 140;
            GetComponent<UIAnchor>().pixelOffset = position;
        }
        else
        {
            Vector2 position = GetComponent<UIAnchor>().pixelOffset;
            position.y = 50;
            GetComponent<UIAnchor>().pixelOffset = position;
        }
    }
}
