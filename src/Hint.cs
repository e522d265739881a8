/*
 * Unity component that keeps one public string, editable per GameObject in the Inspector.
 */
using UnityEngine;

public class Hint : MonoBehaviour
{
    public string hint;
}
