/*
 * Logs each press state passed to OnPress and forwards it to handler when one is set.
 */
using System;
using UnityEngine;

public class TouchPressHandler : MonoBehaviour
{
    [HideInInspector] public Action<bool> handler;

    private void OnPress(bool isPressed)
    {
        GameLog.Print(isPressed);

        if (handler != null)
        {
            handler(isPressed);
        }
    }
}
