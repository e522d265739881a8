using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the objects that SystemBack registers while they are enabled, newest last. The back key
/// runs the back action of the newest one.
/// </summary>
public class ManagerBack : MonoBehaviour
{
    public static ManagerBack Instance;

    public List<GameObject> listObj = new List<GameObject>();

    private void Awake()
    {
        Instance = this;
    }

    public void AddListObj(GameObject obj)
    {
        listObj.Add(obj);
    }

    public void RemoveObj(GameObject obj)
    {
        listObj.Remove(obj);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && listObj.Count > 0)
        {
            listObj[listObj.Count - 1].GetComponent<SystemBack>().UnitBack();
        }
    }
}
