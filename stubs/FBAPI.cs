// Stand-in for the analytics, share and rating-page services, which can't be had here: each call
// prints what it would post or open.
using UnityEngine;

public class FBAPI : MonoBehaviour
{
    public static FBAPI Instance;

    void Awake()
    {
        Instance = this;
    }

    public void PostEvent(string name)
    {
        Debug.Log("event: " + name);
    }

    public void OnClickShare()
    {
        Debug.Log("share: the share dialog opens");
    }

    public void Ratting()
    {
        Debug.Log("rating: the store page opens");
    }
}
