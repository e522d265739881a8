/*
 * Forwards a shop-close request to the ManagerCanvas singleton's DisShop.
 */
using UnityEngine;

public class Shop : MonoBehaviour
{    

    public void DisShop()
    {
        ManagerCanvas.Instance.DisShop();    
    }
}
