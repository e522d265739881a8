// Stand-in for the in-app store, which can't be had here. It never charges: every purchase ends
// unpaid. Only a test's own call of ManagerShop.BuyCoinSucess plays a paid answer.
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public static Purchaser Instance;

    void Awake()
    {
        Instance = this;
    }

    public void OnClick_BuyCoin(int index)
    {
        ManagerShop.Instance.BuyCoin(index);
        Debug.Log("store: pack " + index + " not paid");
        ManagerShop.Instance.BuyCoinCancle();
    }
}
