// Stand-in for the game's three servers, not the real ones: Hurbble (the service list), Cosmos (the accounts, over
// HTTP) and Columbus (the race rooms, over TCP), listening on 127.0.0.1 only and keeping every account in memory.
// Start: `dotnet run --project stubs/GameServer [httpPort] [tcpPort]`, then set HURBBLE_ADDRESS to the address it prints.
// Tests start it in-process with GameServer.Start(); HurbbleAddress is the value for HURBBLE_ADDRESS.
// A user is named by the sign-in stand-in's id token in the `bearer` header ("local.<base64url JSON>.local"; its
// "sub" is the user id). Bodies go as RestClient sends and reads them: quoted Base64 of the message's JSON.
using System;
using System.Buffers.Text;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GameServers
{
    public sealed partial class GameServer : IDisposable
    {
        private readonly object m_Lock = new object();
        private readonly HttpListener m_Http = new HttpListener();
        private readonly TcpListener m_Tcp;
        private readonly Random m_Random = new Random();
        private static readonly JsonParser s_Parser = new JsonParser(JsonParser.Settings.Default.WithIgnoreUnknownFields(true));

        public int HttpPort { get; }
        public int TcpPort { get; }

        /// <summary>
        /// The value for HURBBLE_ADDRESS: the Hurbble, and the Cosmos it lists, are this HTTP address.
        /// </summary>
        public string HurbbleAddress => "http://127.0.0.1:" + HttpPort;

        /// <summary>
        /// Store receipts are refused unless this is set; it accepts one receipt and then clears.
        /// </summary>
        public bool AcceptNextReceipt { get; set; }

        /// <summary>
        /// What an account made on its first /api/bearer starts with (its recharge time is then, unless one is set here).
        /// </summary>
        public Wallet StartingWallet { get; } = new Wallet { Diamond = 100, Coin = 5000, Battery = MaxBattery };
        public ETutorialStatus StartingTutorialStatus { get; set; } = ETutorialStatus.DefaultTutorialStatus;

        /// <summary>
        /// How long a league's room waits for more gamers, and the countdown before the race starts.
        /// </summary>
        public int WaitGameRoomSeconds { get; set; } = 3;
        public int CountdownSeconds { get; set; } = 3;

        private GameServer(int httpPort, int tcpPort)
        {
            LoadTables();
            m_Tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            m_Tcp.Start();
            TcpPort = ((IPEndPoint)m_Tcp.LocalEndpoint).Port;
            if (0 == httpPort)
            {
                // The HTTP listener cannot take port 0, so a free port is asked of the system first.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                httpPort = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            HttpPort = httpPort;
            m_Http.Prefixes.Add(HurbbleAddress + "/");
            m_Http.Start();
            Task.Run(ServeHttp);
            Task.Run(ServeTcp);
        }

        /// <summary>
        /// Starts the servers; a port of 0 takes a free one.
        /// </summary>
        public static GameServer Start(int httpPort = 0, int tcpPort = 0)
        {
            return new GameServer(httpPort, tcpPort);
        }

        public void Dispose()
        {
            m_Http.Close();
            m_Tcp.Stop();
            lock (m_Lock)
            {
                foreach (Session session in m_Sessions.ToArray())
                {
                    session.Client.Close();
                }
            }
        }

        public static void Main(string[] args)
        {
            using (GameServer server = Start(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? int.Parse(args[1]) : 0))
            {
                Console.WriteLine("Game server stand-in. Cosmos/Hurbble on {0}, Columbus on tcp port {1}.", server.HurbbleAddress, server.TcpPort);
                Console.WriteLine("HURBBLE_ADDRESS={0}", server.HurbbleAddress);
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.Wait();
            }
        }

        private async Task ServeHttp()
        {
            while (m_Http.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await m_Http.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string reply = null;
            int status = 200;
            try
            {
                string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                lock (m_Lock)
                {
                    IMessage message = Route(request.HttpMethod + " " + request.Url.AbsolutePath, request.QueryString, request.Headers["bearer"], body);
                    reply = null == message ? null : JsonFormatter.Default.Format(message);
                }
                status = null == reply ? 404 : 200;
            }
            catch (Exception e)
            {
                Console.WriteLine("GameServer, {0} {1} is refused: {2}", request.HttpMethod, request.Url, e.Message);
                status = 400;
            }

            // The reply is the message's JSON in Base64 inside double quotes, as RestClient reads it.
            byte[] bytes = Encoding.UTF8.GetBytes(null == reply ? string.Empty : "\"" + RestClient.Encoding(reply) + "\"");
            try
            {
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A body as RestClient sends it: the message's JSON in Base64 inside single quotes.
        /// </summary>
        private static T Read<T>(string body) where T : IMessage, new()
        {
            string encoded = body.Trim().Trim('\'', '"');
            return s_Parser.Parse<T>(RestClient.Decoding(encoded));
        }

        private IMessage Route(string route, NameValueCollection query, string bearer, string body)
        {
            if ("GET /api/service" == route)
            {
                return Service(query["ServiceCode"]);
            }

            if ("PUT /api/bearer" == route)
            {
                return Bearer(bearer, Read<BearerMessage>(body));
            }

            // Every other route is of one account, named by its CosmosUid or else by the token's user.
            Player player = FindPlayer(query["CosmosUid"], bearer);
            if (null == player)
            {
                return null;
            }

            switch (route)
            {
                case "GET /api/wallet": return player.Wallet;
                case "GET /api/inventories": return player.Inventories;
                case "PUT /api/market": return GaragePurchase(player, Read<GaragePurchaseMessage>(body));
                case "PUT /api/storemarket": return StorePurchase(player, Read<StorePurchaseMessage>(body));
                case "PUT /api/equip/hover": return EquipHover(player, Read<EquipHoverMessage>(body));
                case "PUT /api/equip/part": return EquipPart(player, Read<EquipPartMessage>(body));
                case "PUT /api/equip/consumeitem": return EquipConsumeItem(player, Read<EquipConsumeItemMessage>(body));
                case "PUT /api/tutorial": return Tutorial(player, Read<ComplatedTutorialMessage>(body));
                case "PUT /api/entrance": return Entrance(player, Read<EntranceMessage>(body));
                case "PUT /api/recharge": return Recharge(player, Read<RechargeMessage>(body));
                case "GET /api/gamerreward": return GamerRewardDocument(player, query["GamerRewardId"]);
                case "PUT /api/gamerreward": return GamerReward(player, Read<GamerRewardMessage>(body));
                case "GET /api/advertisement/request": return Advertisements(player);
                case "PUT /api/advertisement/request": return AdvertisementRequest(player, Read<AdvertisementRequestMessage>(body));
                case "PUT /api/advertisement/complated": return AdvertisementComplated(player, Read<AdvertisementComplatedMessage>(body));
                case "PUT /api/facebook": return Facebook(player);
                default: return null;
            }
        }

        /// <summary>
        /// Hurbble: the one service of the code asked for, Cosmos at this HTTP address and Columbus at the TCP port.
        /// </summary>
        private IMessage Service(string serviceCode)
        {
            var services = new CosmosServiceUnavailable();
            if (!Enum.TryParse(serviceCode, out eServiceCode code))
            {
                return services;
            }

            string address = eServiceCode.ColumbusService == code ? "tcp://127.0.0.1:" + TcpPort
                : eServiceCode.CosmosService == code || eServiceCode.HurbbleService == code ? HurbbleAddress : null;
            if (null != address)
            {
                DateTimeOffset now = DateTimeOffset.UtcNow;
                services.Elements.Add(new ServiceElement
                {
                    ServiceUid = code + "-1",
                    ServiceCode = code,
                    ServiceName = code.ToString(),
                    ServiceAddress = address,
                    ConnectDateTimeSeconds = now.ToUnixTimeSeconds(),
                    GamerCount = eServiceCode.ColumbusService == code ? m_Sessions.Count : m_Players.Count,
                    ResponseEpochSeconds = now.ToUnixTimeSeconds(),
                    ResponseMilliSeconds = now.ToUnixTimeMilliseconds()
                });
            }
            return services;
        }

        /// <summary>
        /// The user that an id token of the sign-in stand-in names, with the display name it carries; null when the
        /// token names nobody.
        /// </summary>
        private static string[] UserOf(string bearer)
        {
            string[] parts = (bearer ?? string.Empty).Split('.');
            if (3 != parts.Length)
            {
                return null;
            }

            using (JsonDocument json = JsonDocument.Parse(Base64Url.DecodeFromChars(parts[1])))
            {
                string sub = json.RootElement.TryGetProperty("sub", out JsonElement s) ? s.GetString() : null;
                string name = json.RootElement.TryGetProperty("name", out JsonElement n) ? n.GetString() : null;
                return string.IsNullOrEmpty(sub) ? null : new[] { sub, name ?? string.Empty };
            }
        }
    }
}
