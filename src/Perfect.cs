/*
 * Each method branches on indexKey: value 1 ends the perfect fly and shows ads, while any other
 * value plays the go sound and ends the go fly.
 */
using UnityEngine;

public class Perfect : MonoBehaviour
{
    public int indexKey;
    public void SetKey()
    {
        if (indexKey == 1)
        {
            ManagerCanvas.Instance.EndPerfectFly();        
        }
        else
        {
            ManagerCanvas.Instance.EndGoFly();
        }
    }
    public void GoSound()
    {
        if (indexKey != 1)
            ManagerMusic.Instance.GoSound();
    }

    public void Ads()
    {
        if (indexKey == 1)
            ManagerCanvas.Instance.ShowAds();
    }
}
