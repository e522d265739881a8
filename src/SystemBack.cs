/*
 * Registers its GameObject with ManagerBack while it is enabled, and through UnitBack maps
 * indexType to one back action on the canvas or shop managers. OnEnable runs before Start, so
 * Start does the first registration. After that, OnEnable registers the object again on each
 * reactivation, and OnDisable removes it.
 */
using UnityEngine;

public class SystemBack : MonoBehaviour
{
    public int indexType;

    /// <summary>
    /// Stays true until the first Start, so OnEnable skips the first activation and the object is
    /// added only once at that point.
    /// </summary>
    private bool isStart = true;

    void Start()
    {
        if (isStart)
        {
            isStart = false;
            ManagerBack.Instance.AddListObj(this.gameObject);
        }
    }

    private void OnEnable()
    {
        if (!isStart)
        {
            ManagerBack.Instance.AddListObj(this.gameObject);
        }        
    }

    private void OnDisable()
    {
        ManagerBack.Instance.RemoveObj(this.gameObject);
    }

    #region BACK
    /// <summary>
    /// indexType 1 to 12 selects exactly one manager call; 0, the field's default, or any other
    /// value does nothing.
    /// </summary>
    public void UnitBack()
    {
        switch (indexType)
        {
            //Out Game
            case 1:
                ManagerCanvas.Instance.OpenLeave();
                break;
            case 2:
                ManagerCanvas.Instance.Close_Stay_Leave();
                break;

            //------Back Main------//
            case 3:
                ManagerCanvas.Instance.BackMenuPackGame();
                break;
            case 4:
                ManagerCanvas.Instance.BackLevelGame();
                break;

            //-------Pause---------//
            case 5:
                ManagerCanvas.Instance.SetOpenPause(true);
                break;
            case 6:
                ManagerCanvas.Instance.SetDisPause();
                break;

            //Next
            case 7:
                ManagerCanvas.Instance.NextLevel();
                break;

            //Gift
            case 8:
                ManagerCanvas.Instance.SetCloseGift();
                break;

            //-----Shop-------//
            case 9:
                ManagerCanvas.Instance.OutShop();
                break;

            //shop
            case 10:
                // Passes the fixed argument 4 to the shop purchase routine.
                ManagerShop.Instance.ProcessingBuyShop(4);
                break;
            case 11:
                ManagerShop.Instance.OkRecive();
                break;

            //Ratting
            case 12:
                ManagerCanvas.Instance.LaterRatting();
                break;

            default:
                break;
        }
    }
    #endregion
}
