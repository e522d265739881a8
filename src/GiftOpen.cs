/*
 * Opening plays the gift sound and calls SetTextHintPlus with 100; receiving sets the canvas
 * isRecived flag.
 */
using UnityEngine;

public class GiftOpen : MonoBehaviour
{
    public void SoundOpen()
    {
        ManagerMusic.Instance.GiftOpenSound();
        ManagerCanvas.Instance.SetTextHintPlus(100);
    }

    public void GiftReviced()
    {
        ManagerCanvas.Instance.isRecived = true;
    }
}
