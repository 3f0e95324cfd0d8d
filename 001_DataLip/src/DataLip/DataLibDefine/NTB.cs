/*
 * Serializable record whose only field, bool B, starts true through its initializer.
 */
namespace A
{
    [System.Serializable]
    public class NTB : object
    {
        public bool B = true;
        public NTB()
        {
        }

    }
}
