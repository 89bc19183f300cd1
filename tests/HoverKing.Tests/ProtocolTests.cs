/*
 * Checks that the Columbus GamerEnterMessage parser reads past fields it does not define. A known
 * message is serialized, two fields it lacks are written ahead of those bytes, and the parsed
 * result must equal the original message.
 */
using System.IO;
using Google.Protobuf;
using GalroVan.HoverKing.Backends.Protocols.Columbus;
using GalroVan.HoverKing.Backends.Protocols.Common;
using Xunit;

namespace HoverKing.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void GamerEnterMessageSkipsUnknownFields()
        {
            var message = new GamerEnterMessage { Important = 1, Result = EResponseResult.Success, GameRoomMemberCount = 2 };
            message.Gamers.Add(new GameRoomGamer { SessionUid = "s1", GamerName = "one", RaceLineId = 1 });
            byte[] bytes = message.ToByteArray();

            // Fields 90 and 91 are not in the message: they are read past and dropped.
            var stream = new MemoryStream();
            var output = new CodedOutputStream(stream);
            // These bytes go before the real fields, so the parser has to step over a
            // length-delimited string and a varint before it reaches them.
            output.WriteTag(90, WireFormat.WireType.LengthDelimited);
            output.WriteString("unknown");
            output.WriteTag(91, WireFormat.WireType.Varint);
            output.WriteInt64(7);
            output.Flush();
            stream.Write(bytes, 0, bytes.Length);
            Assert.Equal(message, GamerEnterMessage.Parser.ParseFrom(stream.ToArray()));
        }
    }
}
