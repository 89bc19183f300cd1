using System.IO;
using Google.Protobuf;
using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Backends.Protocols.Columbus;
using GalroVan.HoverKing.Backends.Protocols.Common;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using Xunit;

namespace HoverKing.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void BearerMessageTravelsAsRestClientSendsAndReadsIt()
        {
            var sent = new BearerMessage { DeviceCode = EDeviceCode.Google, AuthorizationKind = AuthorizationKind.Anonymous, LanguageKind = ELanguageKind.Korean, Name = "gamer" };
            // The request body: the message's JSON text in Base64 between single quotes.
            string body = "'" + RestClient.Encoding(sent.ToString()) + "'";
            var request = BearerMessage.Parser.ParseJson(RestClient.Decoding(body.Trim('\'')));
            Assert.Equal(sent, request);

            // The answer: the reply's JSON in Base64 between double quotes.
            request.Gamer = new BearerGamer { Account = new Account { CosmosUid = "cosmos-1", LoginCount = 2, DeviceCode = EDeviceCode.Google } };
            string answer = "\"" + RestClient.Encoding(JsonFormatter.Default.Format(request)) + "\"";
            var reply = BearerMessage.Parser.ParseJson(RestClient.Decoding(answer.Trim('"')));
            Assert.Equal(request, reply);
            Assert.Equal("cosmos-1", reply.Gamer.Account.CosmosUid);
            Assert.Equal(EDeviceCode.Google, reply.Gamer.Account.DeviceCode);
        }

        [Fact]
        public void GamerEnterMessageSurvivesBinaryAndSkipsUnknownFields()
        {
            var message = new GamerEnterMessage { Important = 1, Result = EResponseResult.Success, GameRoomMemberCount = 2 };
            var equipList = new EquipList { HoverId = 3 };
            equipList.PartIds.Add(new[] { 10, 300 });
            equipList.ItemIds.Add(5);
            message.Gamers.Add(new GameRoomGamer { SessionUid = "s1", GamerName = "one", RaceLineId = 1, EquipList = equipList });
            message.Gamers.Add(new GameRoomGamer { SessionUid = "s2", RaceLineId = 2 });

            byte[] bytes = message.ToByteArray();
            var parsed = GamerEnterMessage.Parser.ParseFrom(bytes);
            Assert.Equal(message, parsed);
            Assert.Equal(new[] { 10, 300 }, parsed.Gamers[0].EquipList.PartIds);
            Assert.Equal(bytes.Length, message.CalculateSize());

            // Fields 90 and 91 are not in the message: they are read past and dropped.
            var stream = new MemoryStream();
            var output = new CodedOutputStream(stream);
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
