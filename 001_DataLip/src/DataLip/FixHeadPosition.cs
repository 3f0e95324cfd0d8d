/*
 * Unity component whose localScale defaults to Vector3.one and localPosition to Vector3.zero, set
 * in its constructor.
 */
using UnityEngine;

public class FixHeadPosition : MonoBehaviour
{
    public Vector3 localPosition;
    public Vector3 localScale;
    public FixHeadPosition()
    {
        this.localScale = Vector3.one;
        this.localPosition = Vector3.zero;
    }

}
