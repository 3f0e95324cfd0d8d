/*
 * Serializable OSB subtype whose constructor sets x to an empty string, y to Vector3.one and z to
 * Vector3.zero. The bools, aa and ab stay zero.
 */
namespace A
{
    using UnityEngine;

    [System.Serializable]
    public class RTB : OSB
    {
        public string x;
        public bool B;
        public bool C;
        public Vector3 y;
        public Vector3 z;
        public float aa;
        public int ab;
        public RTB()
        {
            this.x = "";
            this.y = Vector3.one;
            this.z = Vector3.zero;
        }

    }
}
