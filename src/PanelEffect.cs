/*
 * Lets a UI object trigger the ManagerCanvas navigation step chosen by its indexDir, or switch
 * itself off. Neither method takes arguments, so each placed copy is configured only through
 * indexDir.
 */
using UnityEngine;

public class PanelEffect : MonoBehaviour
{
    /// <summary>
    /// Selects which call SetKey makes; SetKey lists the values that do something.
    /// </summary>
    public int indexDir;

    /// <summary>
    /// The positive values 1 to 7 each call a different method. Only 2, -2, -3 and -4 reach
    /// MenuPackControl, passing the value through unchanged. Any other value, including 0, does
    /// nothing.
    /// </summary>
    public void SetKey()
    {
        switch (indexDir)
        {
            case 1:
                {
                    ManagerCanvas.Instance.MenuControl();
                }
                break;
            case 2:
                {
                    ManagerCanvas.Instance.MenuPackControl(2);
                }
                break;
            case -2:
                {
                    ManagerCanvas.Instance.MenuPackControl(-2);
                }
                break;
            case -3:
                {
                    ManagerCanvas.Instance.MenuPackControl(-3);
                }
                break;
            case -4:
                {
                    ManagerCanvas.Instance.MenuPackControl(-4);
                }
                break;
            case 3:
                {
                    ManagerCanvas.Instance.BackMenuPackControl();
                }
                break;
            case 4:
                {
                    ManagerCanvas.Instance.BackLevelControl();
                }
                break;
            case 5:
                {
                    ManagerCanvas.Instance.LoadLevelControl();
                }
                break;
            case 6:
                {
                    ManagerCanvas.Instance.BackLevelControlFromGamePlay();
                }
                break;
            case 7:
                {
                    ManagerCanvas.Instance.PlayNowControl();
                }
                break;
        }
    }

    /// <summary>
    /// Deactivates only this component's own GameObject, which also disables its children, and
    /// leaves its parent and siblings untouched.
    /// </summary>
    public void DisObj()
    {
        gameObject.SetActive(false);
    }
}
