// Stand-in for the rewarded-video ad service, which can't be had here: an ad is ready unless a test
// says otherwise, and showing one counts as watched to the end.
using UnityEngine;

public class UnityAds : MonoBehaviour
{
    public static UnityAds Instance;
    public bool ready = true;

    void Awake()
    {
        Instance = this;
    }

    public bool UnityAdsloaded() => ready;

    public void ShowUnityADS()
    {
        Debug.Log("ad: rewarded video watched");
        ManagerShop.Instance.RewardVideoSuscess();
    }
}
