/*
 * Mail entry with message text, sender data, one attachment described by type, value and count,
 * and summon details.
 */
using System;

namespace A
{
    public sealed class MailInfo : BLB
    {
        public long SEQ;

        public string MESSAGE_TYPE = string.Empty;

        public string MESSAGE = string.Empty;

        public long FROM_USER_SEQ;

        public string ATTACH_TYPE = string.Empty;

        public int ATTACH_VALUE;

        public int ATTACH_COUNT;

        public string SUMMON_TYPE = string.Empty;

        public string SUMMON_RESULT_TYPE = string.Empty;

        /// <summary>
        /// CLOSE_AT and CURRENT_AT are DateTime values, unlike the long timestamps used by other
        /// records in this namespace.
        /// </summary>
        public DateTime CLOSE_AT;

        public DateTime CURRENT_AT;

        public string IMG_URL = string.Empty;

        public string USER_NAME = string.Empty;

        public string REL_KEY = string.Empty;
    }
}
