/*
 * Empty marker; IsAbleToClick lets its collider through while locked.
 */
using UnityEngine;

public class NGUINoLockButton : MonoBehaviour
{
}
