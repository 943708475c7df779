/*
 * Checks UTF8Checker.IsValid against .NET's own UTF-8 encoding of text with one- to four-byte
 * sequences. It also checks arrays it must refuse: overlong forms, cut-off sequences, a bad
 * continuation byte, a surrogate, a code point above U+10FFFF, a lead byte no sequence uses and
 * the start of a binary file.
 */
using System.Text;
using ThinServer.Language;
using Xunit;

namespace SyleZo.Tests.ThinServer
{
    public class UTF8CheckerTests
    {
        [Fact]
        public void AcceptsUtf8TextOfOneToFourBytes()
        {
            // "a", "é", "确定", U+1F600 and U+100000 give sequences of one, two, three, four and
            // four bytes.
            Assert.True(UTF8Checker.IsValid(Encoding.UTF8.GetBytes("a é 确定 \U0001F600 \U00100000")));
        }

        [Theory]
        [InlineData(new byte[] { 0xC0, 0xAF })]              // overlong 2 bytes
        [InlineData(new byte[] { 0x61, 0xC3 })]              // cut 2 bytes
        [InlineData(new byte[] { 0xE0, 0x80, 0x80 })]        // overlong 3 bytes
        [InlineData(new byte[] { 0xE4, 0xB8 })]              // cut 3 bytes
        [InlineData(new byte[] { 0xE4, 0x41, 0x80 })]        // bad continuation
        [InlineData(new byte[] { 0xED, 0xA0, 0x80 })]        // surrogate U+D800
        [InlineData(new byte[] { 0xF0, 0x80, 0x80, 0x80 })]  // overlong 4 bytes
        [InlineData(new byte[] { 0xF4, 0x90, 0x80, 0x80 })]  // above U+10FFFF
        [InlineData(new byte[] { 0xF5, 0x80, 0x80, 0x80 })]  // no such lead byte
        [InlineData(new byte[] { 0x89, 0x50, 0x4E, 0x47 })]  // PNG header
        public void RejectsBytesThatAreNotUtf8(byte[] data)
        {
            Assert.False(UTF8Checker.IsValid(data));
        }
    }
}
