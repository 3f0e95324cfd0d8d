/*
 * Turns JSON fetched by key from the stage manager into a T, holding the result only weakly so it
 * can be garbage-collected and the next call parses again.
 */
namespace A
{
    using System;

    public sealed class CachedDataDeserializer<T> where T: class
    {
        private string dataKey;
        private WeakReference cachedReference;

        public CachedDataDeserializer(string key)
        {
            this.cachedReference = new WeakReference(null);
            this.dataKey = key;
        }

        public T GetData()
        {
            T target = this.cachedReference.Target as T;
            // A collected target reads as null here, so the data is loaded again.
            if (target != null)
            {
                return target;
            }
            string json = MainDataManager.GetStageManager().ghu(this.dataKey);
            target = LitJson2.JsonMapper.ToObject<T>(json);
            this.cachedReference = new WeakReference(target);
            return target;
        }
    }
}
