/*
 * Unity component holding an AudioClip and a UUB array, with no behaviour of its own.
 */
using A;
using UnityEngine;

public class BGPreset : MonoBehaviour
{
    public UnityEngine.AudioClip bgm;
    public UUB[] configs;

    public BGPreset()
    {
    }
}
