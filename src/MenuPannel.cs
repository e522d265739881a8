using UnityEngine;

/// <summary>
/// Recomputes the star total and the packs' progress labels each time the menu panel becomes active.
/// </summary>
public class MenuPannel : MonoBehaviour
{
    private void OnEnable()
    {
        // Relies on ManagerCanvas.Instance being set before this object is first enabled.
        ManagerCanvas.Instance.MathAmountStar();
        ManagerCanvas.Instance.SetStarMenu();
    }
}
