/*
 * Unity component implementing FSB whose getters return its public fields unchanged: B() returns
 * prefab, C() prefabAt, D() inactives and G() displays.
 */
using A;
using UnityEngine;

public class AccessoryPreset : MonoBehaviour, FSB
{
    public string prefabAt;
    public GameObject prefab;
    public string[] inactives;
    public QSB[] talents;
    public NXB[] displays;

    public AccessoryPreset()
    {
    }

    /// <summary>
    /// Returns the QSB[] itself typed as GSB[], so storing a GSB that is not a QSB into the result
    /// throws ArrayTypeMismatchException.
    /// </summary>
    public GSB[] E()
    {
        return this.talents;
    }

    public GameObject B()
    {
        return this.prefab;
    }

    public string C()
    {
        return this.prefabAt;
    }

    public string[] D()
    {
        return this.inactives;
    }

    public NXB[] G()
    {
        return this.displays;
    }
}
