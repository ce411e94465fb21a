/*
 * Marks the scene as started in Start and, each time it is enabled, reports an app start to both
 * analytics managers and initialises advertisements.
 */
using UnityEngine;

public class UIRootScene0 : UIManager
{
    private void Start()
    {
        startedScene();
    }

    private void OnEnable()
    {
        AnalyticsManager.GetInstance().TrackStartApp();

        AnalyticsManager_old.GetInstance().eventOpenApp();

        // Singleton for Advertisements
        SingletonGameObject<ManagerAdvertisements>.Instance.init();
    }

    private void Update()
    {
    }

    private void OnInitFBcomplete()
    {
    }
}
