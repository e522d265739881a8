// Stand-in for the interstitial ad service, which can't be had here: one is loaded unless a test
// says otherwise, and showing it prints a line.
using UnityEngine;

public class AdmodADS : MonoBehaviour
{
    public static AdmodADS Instance;
    public Interstitial interstitial = new Interstitial();

    public class Interstitial
    {
        public bool loaded = true;

        public bool IsLoaded() => loaded;
    }

    void Awake()
    {
        Instance = this;
    }

    public void ShowFullBaner()
    {
        Debug.Log("ad: interstitial shown");
    }
}
