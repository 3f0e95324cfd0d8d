/*
 * Holds a reset time sent as server timestamps and converts it to local time, shifted by when this
 * object was created.
 */
using System;
using Util;

namespace A
{
    public sealed class ResetTimeInfo : BLB
    {
        /// <summary>
        /// This is captured in the constructor, so it should be built when the server values
        /// arrive.
        /// </summary>
        private DateTime createdAt = DateTime.Now;

        public string RESET_TYPE = string.Empty;

        public string RESET_AT = string.Empty;

        public long RESET_TIME;

        public long NOW_TIME;

        public DateTime LocalResetTime
        {
            get
            {
                // Keeps the same gap between createdAt and the result that RESET_TIME had from
                // NOW_TIME. For example, a reset at 12:00 with server now at 11:00 and local
                // creation at 11:05 gives 12:05.
                DateTime dateTime = GameExtensions.ToDateTime(this.RESET_TIME).ToLocalTime();
                TimeSpan timeSpan = this.createdAt - GameExtensions.ToDateTime(this.NOW_TIME).ToLocalTime();
                return dateTime + timeSpan;
            }
        }

        public TimeSpan GetRemainingTime()
        {
            // This becomes negative once the reset time has passed.
            return this.LocalResetTime - DateTime.Now;
        }
    }
}
