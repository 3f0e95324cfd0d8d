/*
 * Abstract MonoBehaviour base for the data-holding components. C() walks the direct child
 * transforms in order and gathers the QSB found on each into a GSB array.
 */
namespace A
{
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class QSB : MonoBehaviour, GSB
    {
        protected QSB()
        {
        }

        public GSB[] C()
        {
            Queue<GSB> found = new Queue<GSB>();
            foreach (Transform child in base.transform)
            {
                // A child adds at most one entry, and grandchildren are never searched, so nested
                // components stay out of the result.
                QSB talent = child.GetComponent<QSB>();
                if (talent != null)
                {
                    found.Enqueue(talent);
                }
            }
            return found.ToArray();
        }

    }
}
