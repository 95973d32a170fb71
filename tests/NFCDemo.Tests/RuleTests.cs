/*
 * Pins down, through xUnit facts, the byte-level rules that NFC jobs depend on: NDEF records
 * packed into one message and parsed back, tag IDs taken as a bit field and printed in hex, reply
 * prefixes compared, hex text converted both ways, and version strings compared by number. Each
 * fact builds its inputs, calls one shared ReaderTools or NDEFRecords method and checks the exact
 * output.
 */
using System;
using System.Linq;
using NFC.NDEFMessage;
using TWN4;
using Xunit;
using Record = NFC.NDEFMessage.Record;

namespace NFCDemo.Tests
{
    /// <summary>
    /// The rules the jobs rest on: NDEF encoding, tag ID text, reply checks, hex and versions.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each fact, so no state carries over between
        /// tests.
        /// </summary>
        readonly ReaderTools tools = new ReaderTools();

        [Fact]
        public void NdefMessagesEncodeAndDecode()
        {
            NDEFRecords records = new NDEFRecords();
            records.Add(new Record(1, new byte[] { 0x55 }, new byte[] { 0x49 }, new byte[] { 0x01, 0x61 }, 0));
            records.Add(new Record(2, new byte[] { 0x74 }, null, Enumerable.Repeat((byte)0x7A, 300).ToArray(), 1));
            records.Add(new Record(0, null, null, null, 2));

            byte[] message = records.GetBytes(records);
            // 0x99 is message begin, short record, ID present and TNF 1; then type length 1,
            // payload length 2, ID length 1.
            Assert.Equal(new byte[] { 0x99, 0x01, 0x02, 0x01, 0x55, 0x49, 0x01, 0x61 }, message.Take(8));
            // Payload 300 exceeds one byte, so this header is 0x02 (no short flag) with a
            // four-byte length 00 00 01 2C.
            Assert.Equal(new byte[] { 0x02, 0x01, 0x00, 0x00, 0x01, 0x2C, 0x74 }, message.Skip(8).Take(7));
            // The payload ends at 15 + 300; 0x50 marks message end plus short record with TNF 0
            // and zero lengths.
            Assert.Equal(new byte[] { 0x50, 0x00, 0x00 }, message.Skip(315));
            Assert.Equal(318, message.Length);

            NDEFRecords decoded = new NDEFRecords().GetMessage(message);
            Assert.Equal(3, decoded.Count);
            // Decoding numbers records by their position.
            Assert.Equal(new[] { 0, 1, 2 }, decoded.Select(r => r.count));
            Assert.Equal("I", decoded[0].GetIDString());
            Assert.Equal("01 61", decoded[0].GetPayloadByteString());
            Assert.Equal("http://www.", decoded[0].GetURIType());
            Assert.Null(decoded[1].ID);
            Assert.Equal(300, decoded[1].GetPayloadLenght());
            Assert.Equal("Empty", decoded[2].GetTypeNameFormat());
            Assert.Null(decoded[2].Payload);

            Assert.Empty(records.GetBytes(new NDEFRecords()));
        }

        [Fact]
        public void TagIdsAreReadBitByBit()
        {
            Assert.Equal("04A1B2C3D4E5F6", tools.ConvertBinaryToString(new byte[] { 0x04, 0xA1, 0xB2, 0xC3, 0xD4, 0xE5, 0xF6 }, 0, 56, 16, 14, 32));
            // The first 33 bits read as 0x2468ACF1, left-padded to 10 digits.
            Assert.Equal("002468ACF1", tools.ConvertBinaryToString(new byte[] { 0x12, 0x34, 0x56, 0x78, 0x80 }, 0, 33, 16, 10, 32));
        }

        [Fact]
        public void ReplyChecksFailOnShortReplies()
        {
            Assert.True(tools.CompareArraysSegments(new byte[] { 0x00, 0x01 }, 0, new byte[] { 0x00, 0x01, 0x87 }, 0, 2));
            // A reply shorter than the compared length gives false instead of throwing.
            Assert.False(tools.CompareArraysSegments(new byte[] { 0x00, 0x01 }, 0, new byte[] { 0x00 }, 0, 2));
            Assert.False(tools.CompareArraysSegments(new byte[] { 0x00, 0x01 }, 0, new byte[] { 0x00, 0x00 }, 0, 2));
        }

        [Fact]
        public void HexConvertsBothWays()
        {
            Assert.Equal("05A1FF", tools.GetPRSfromByteArray(new byte[] { 0x05, 0xA1, 0xFF }));
            // Lower-case hex digits parse the same as upper-case.
            Assert.Equal(new byte[] { 0x05, 0xA1, 0xFF }, tools.GetByteArrayfromPRS("05a1FF"));
            Assert.Empty(tools.GetByteArrayfromPRS(""));
            Assert.Empty(tools.GetByteArrayfromPRS(null));
            Assert.Equal(new byte[] { 0x00, 0x01, 0x02 }, tools.AddByteArray(null, new byte[] { 0x00, 0x01, 0x02 }));
        }

        [Fact]
        public void VersionsCompareByNumber()
        {
            Assert.True(tools.CompareVersionNumber("1.47", "1.47"));
            // 1.50 versus 1.47 compares the numbers after the dot, so a later version passes.
            Assert.True(tools.CompareVersionNumber("1.50", "1.47"));
            Assert.True(tools.CompareVersionNumber("2.00", "1.47"));
            Assert.False(tools.CompareVersionNumber("1.46", "1.47"));
            Assert.False(tools.CompareVersionNumber("0.99", "1.02"));
        }
    }
}
