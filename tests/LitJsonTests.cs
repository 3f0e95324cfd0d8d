/*
 * Tests LitJson2's JsonMapper against the INB type. One test reads text with nested comments and
 * an unknown key, checks every mapped field (including defaults for absent keys), then writes it
 * out and reads it again to check the output is stable. A theory checks that malformed texts throw
 * JsonException. A marked class checks which members are written.
 */
using System;
using A;
using LitJson2;
using Xunit;

namespace Tests
{
    public class LitJsonTests
    {
        [Fact]
        public void ReadsCommentDataAndWritesItBack()
        {
            // NOT_A_FIELD, with its nested array and object, must be skipped; the second comment
            // lacks USER_NAME and C_AT.
            string json = "{\"TARGET_TYPE\":\"HERO\",\"TARGET_KEY\":12,\"DID_RCMD\":true,\"NOT_A_FIELD\":[1,{\"a\":null}],"
                + " \"COMMENT_LIST\":[{\"CMT_SEQ\":1,\"USER_NAME\":\"Kim \\\"K\\\"\\n\",\"C_AT\":\"2017-03-01 10:20:30\"},"
                + "{\"CMT_SEQ\":2,\"RCMD_CNT\":7}]}";

            INB info = JsonMapper.ToObject<INB>(json);

            Assert.Equal("HERO", info.TARGET_TYPE);
            Assert.Equal(12, info.TARGET_KEY);
            Assert.True(info.DID_RCMD);
            // COMMENT_CNT is absent from the text, so it keeps zero.
            Assert.Equal(0, info.COMMENT_CNT);
            Assert.Equal(2, info.COMMENT_LIST.Count);
            Assert.Equal("Kim \"K\"\n", info.COMMENT_LIST[0].USER_NAME);
            Assert.Equal(new DateTime(2017, 3, 1, 10, 20, 30), info.COMMENT_LIST[0].C_AT);
            // The missing string reads as empty and the missing date as DateTime.MinValue.
            Assert.Equal(string.Empty, info.COMMENT_LIST[1].USER_NAME);
            Assert.Equal(DateTime.MinValue, info.COMMENT_LIST[1].C_AT);
            Assert.Equal(7, info.COMMENT_LIST[1].RCMD_CNT);

            string written = JsonMapper.ToJson(info);
            INB again = JsonMapper.ToObject<INB>(written);

            Assert.Equal(info.COMMENT_LIST[0].USER_NAME, again.COMMENT_LIST[0].USER_NAME);
            Assert.Equal(info.COMMENT_LIST[0].C_AT, again.COMMENT_LIST[0].C_AT);
            // Writing the reread object gives the same text, so one round trip fixes the output.
            Assert.Equal(written, JsonMapper.ToJson(again));
        }

        /// <summary>
        /// The cases are empty text, an unclosed object, an unterminated string, an unquoted key, a
        /// trailing value and a misspelled literal.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("{\"TARGET_KEY\":1")]
        [InlineData("{\"TARGET_TYPE\":\"HERO}")]
        [InlineData("{TARGET_KEY:1}")]
        [InlineData("{\"TARGET_KEY\":1} 3")]
        [InlineData("{\"DID_RCMD\":tru}")]
        public void TextThatIsNotJsonThrows(string text)
        {
            Assert.Throws<JsonException>(() => JsonMapper.ToObject<INB>(text));
        }

        [DontSerializeReadonlyFieldsInClass]
        public class Marked
        {
            public readonly int Fixed = 1;
            public int Kept = 2;
            public int Computed { get { return Kept * 10; } }
        }

        [Fact]
        public void MarkedClassDoesNotWriteReadonlyMembers()
        {
            // Fixed is readonly and Computed has only a getter, so only Kept is written.
            Assert.Equal("{\"Kept\":2}", JsonMapper.ToJson(new Marked()));
        }
    }
}
