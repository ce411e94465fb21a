/*
 * Flashes the attached UILabel red for one second whenever cacheIntersital or showCacheIntersital
 * runs, logging the call; setWhiteColor, scheduled through Invoke, restores white.
 */
using UnityEngine;

public class debugAds : MonoBehaviour {


    void cacheIntersital()
    {
        Debug.Log("**** cacheIntersital ");
      
       

        GetComponent<UILabel>().color = Color.red;
        Invoke("setWhiteColor", 1);
    }
    void showCacheIntersital()
    {
        Debug.Log("**** showCacheIntersital ");
        if (!UIManager.HasBought(UIManager.inAppIDAll))
        {
        }
        GetComponent<UILabel>().color = Color.red;
        Invoke("setWhiteColor", 1);
       
    }
    void setWhiteColor()
    {
        GetComponent<UILabel>().color = Color.white;
    }
}
