/*
 * Declares only parameterless methods that return floats, ints, colors, vectors, strings,
 * GameObjects, YKB arrays, and BI and ZH values. It defines no behaviour, so what each value means
 * depends on the implementations.
 */
using UnityEngine;

namespace A
{
    public interface CI
    {
        float B();

        GameObject C();

        GameObject D();

        GameObject E();

        int G();

        float H();

        Color32 I();

        Color32 J();

        Color32 K();

        float M();

        float N();

        Vector3 O();

        float P();

        float Q();

        float R();

        float S();

        float U();

        float V();

        float W();

        Vector3 X();

        /// <summary>
        /// Four methods return YKB arrays, and each entry bundles a GameObject with ints and
        /// vectors.
        /// </summary>
        YKB[] Y();

        YKB[] Z();

        YKB[] AB();

        YKB[] BB();

        float CB();

        float DB();

        float EB();

        GameObject FB();

        GameObject GB();

        GameObject HB();

        GameObject IB();

        GameObject JB();

        GameObject KB();

        GameObject LB();

        GameObject MB();

        GameObject NB();

        GameObject OB();

        GameObject PB();

        string QB();

        GameObject RB();

        string SB();

        BI TB();

        BI UB();

        GameObject VB();

        string WB();

        int XB();

        int YB();

        int ZB();

        /// <summary>
        /// Returns a ZH, whose members are plain int and float getters.
        /// </summary>
        ZH AC();

        Color32 BC();

        Color32 CC();

        Vector3 DC();

        Vector3 EC();
    }
}
