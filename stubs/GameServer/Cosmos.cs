// Stand-in for the game's Cosmos server (part of the game-server stand-in): the accounts, kept in memory, and the
// routes that CosmosClient calls, priced and rewarded by the game's own data tables in StreamingAssets/GameAssets,
// read through the game's own managers. Rules that no table names are this stand-in's own: a tutorial step gives
// coins (the race 10 diamonds and 1000 coins), a Facebook link gives product 311 once, the battery recharges one
// point every 10 minutes up to 50, and advertisement rounds reset daily.
using System;
using System.Collections.Generic;
using System.Linq;
using GalroVan.HoverKing;
using GalroVan.HoverKing.Backends.Protocols.Common;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Backends.Protocols.Satellite;
using GalroVan.HoverKing.Managers;
using GalroVan.Models;
using Google.Protobuf;

namespace GameServers
{
    public sealed partial class GameServer
    {
        // The battery fills to 50, one point every ten minutes, as the main menu counts it.
        private const int MaxBattery = 50;
        private const long RechargeSeconds = 600;
        private const long AdvertisementDaySeconds = 86400;
        // Diamond 100, the reward for linking Facebook.
        private const int FacebookRewardProductId = 311;

        private sealed class Player
        {
            public string Uid, UserId, Name;
            public long CreatedSeconds, LastLoginSeconds;
            public int LoginCount;
            public EDeviceCode DeviceCode;
            public AuthorizationKind AuthorizationKind;
            public ELanguageKind LanguageKind;
            public ETutorialStatus Tutorial;
            public Wallet Wallet;
            public Inventories Inventories = new Inventories();
            public Advertisements Advertisements = new Advertisements();
            public bool AdvertisementRequested, FacebookLinked;
        }

        private readonly Dictionary<string, Player> m_Players = new Dictionary<string, Player>();
        private readonly Dictionary<string, GamerReward> m_Rewards = new Dictionary<string, GamerReward>();
        private readonly HashSet<string> m_ClaimedRewards = new HashSet<string>();

        // For tests: every user makes a new account at its next bearer.
        public void ForgetPlayers()
        {
            lock (m_Lock) m_Players.Clear();
        }

        private readonly PaymentManager m_Payments = new PaymentManager();
        private readonly ProductManager m_Products = new ProductManager();
        private readonly ResourceManager m_Resources = new ResourceManager();
        private readonly PartManager m_Parts = new PartManager();
        private readonly ItemManager m_Items = new ItemManager();
        private readonly GaragePurchaseManager m_GaragePurchases = new GaragePurchaseManager();
        private readonly StoreMarketManager m_StorePurchases = new StoreMarketManager();
        private readonly RaceLeagueManager m_RaceLeagues = new RaceLeagueManager();
        private readonly RaceWinnerRewardManager m_WinnerRewards = new RaceWinnerRewardManager();
        private readonly AdvertisementManager m_Advertisements = new AdvertisementManager();

        private void LoadTables()
        {
            foreach (GalroVan.AbstractGameAssetsManager table in new GalroVan.AbstractGameAssetsManager[] { m_Payments, m_Products,
                m_Resources, m_Parts, m_Items, m_GaragePurchases, m_StorePurchases, m_RaceLeagues, m_WinnerRewards, m_Advertisements })
            {
                table.LoadGameAssets();
            }
        }

        private static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        private Player FindPlayer(string cosmosUid, string bearer)
        {
            if (!string.IsNullOrEmpty(cosmosUid))
            {
                return m_Players.Values.FirstOrDefault(player => player.Uid == cosmosUid);
            }

            string[] user = UserOf(bearer);
            return null == user ? null : m_Players.GetValueOrDefault(user[0]);
        }

        /// <summary>
        /// Signs the token's user in, making the account on its first call.
        /// </summary>
        private IMessage Bearer(string bearer, BearerMessage message)
        {
            string[] user = UserOf(bearer);
            if (null == user)
            {
                return null;
            }

            if (!m_Players.TryGetValue(user[0], out Player player))
            {
                player = new Player { Uid = Guid.NewGuid().ToString("N"), UserId = user[0], CreatedSeconds = Now, Tutorial = StartingTutorialStatus };
                player.Wallet = StartingWallet.Clone();
                player.Wallet.RechargeDateTimeSeconds = 0 == StartingWallet.RechargeDateTimeSeconds ? Now : StartingWallet.RechargeDateTimeSeconds;
                m_Players[user[0]] = player;
            }

            player.Name = string.IsNullOrEmpty(message.Name) ? player.Name ?? user[1] : message.Name;
            player.LastLoginSeconds = Now;
            player.LoginCount++;
            player.DeviceCode = message.DeviceCode;
            player.AuthorizationKind = message.AuthorizationKind;
            player.LanguageKind = message.LanguageKind;

            message.Gamer = new BearerGamer
            {
                Account = new Account
                {
                    FirebaseUid = player.UserId,
                    CosmosUid = player.Uid,
                    CreatedDateTimeSeconds = player.CreatedSeconds,
                    LastLoginDateTimeSeconds = player.LastLoginSeconds,
                    LoginCount = player.LoginCount,
                    IsEditor = EDeviceCode.Editor == player.DeviceCode,
                    DeviceCode = player.DeviceCode,
                    AuthorizationKindCode = player.AuthorizationKind,
                    CountryCode = player.LanguageKind
                },
                CosmosGamer = new CosmosGamer { CosmosUid = player.Uid, Name = player.Name, Content = new GamerContent { TutorialStatus = player.Tutorial } }
            };
            return message;
        }

        /// <summary>
        /// Takes the payment from the wallet; a store payment needs a receipt that a test's own call accepted.
        /// </summary>
        private EResponseResult Pay(Player player, PaymentItem payment, IAPReceipt receipt)
        {
            if (null == payment)
            {
                return EResponseResult.BadRequest;
            }

            switch (payment.PaymentKind)
            {
                case ePaymentKind.PaymentDiamond:
                    if (!PurchaseVerify.HasWallet(player.Wallet, payment))
                    {
                        return EResponseResult.NotEnoughDiamond;
                    }
                    player.Wallet.Diamond -= payment.PaymentCost;
                    break;

                case ePaymentKind.PaymentCoin:
                    if (!PurchaseVerify.HasWallet(player.Wallet, payment))
                    {
                        return EResponseResult.NotEnoughCoin;
                    }
                    player.Wallet.Coin -= payment.PaymentCost;
                    break;

                case ePaymentKind.PaymentStore:
                    if (null == receipt || string.IsNullOrEmpty(receipt.Receipt) || !AcceptNextReceipt)
                    {
                        return EResponseResult.BadRequest;
                    }
                    AcceptNextReceipt = false;
                    break;
            }
            return EResponseResult.Success;
        }

        private string EquipedHoverUid(Player player)
        {
            return player.Inventories.Hovers.FirstOrDefault(hover => hover.Equiped)?.ItemUid ?? string.Empty;
        }

        /// <summary>
        /// Gives the products, each as many times as told; a part made for each hover goes to hoverUid.
        /// </summary>
        private Purchased Grant(Player player, IEnumerable<int> productIds, string hoverUid, int times = 1)
        {
            var purchased = new Purchased { IsDouble = 1 < times };
            foreach (int productId in productIds ?? Enumerable.Empty<int>())
            {
                ProductItem product = m_Products.FindProduct(productId);
                if (null == product)
                {
                    continue;
                }

                purchased.ProductIds.Add(productId);
                for (int i = 0; i < times; ++i)
                {
                    Give(player, product, hoverUid);
                }
            }
            purchased.Wallet = player.Wallet.Clone();
            return purchased;
        }

        private void Give(Player player, ProductItem product, string hoverUid)
        {
            switch (product.ProductKind)
            {
                case MarketProductKind.ResourcesProduct:
                    EResourceKind kind = m_Resources.FindItem(product.ContentId)?.ResourceKind ?? EResourceKind.Default;
                    player.Wallet.Diamond += EResourceKind.Diamond == kind ? product.ItemCount : 0;
                    player.Wallet.Coin += EResourceKind.Coin == kind ? product.ItemCount : 0;
                    player.Wallet.Battery += EResourceKind.Battery == kind ? product.ItemCount : 0;
                    break;

                case MarketProductKind.HoversProduct:
                    player.Inventories.Hovers.Add(NewItem(product.ContentId, 1, string.Empty));
                    break;

                case MarketProductKind.PartsProduct:
                    bool bEachPart = m_Parts.FindPart(product.ContentId)?.bEachPart ?? false;
                    player.Inventories.Parts.Add(NewItem(product.ContentId, 1, bEachPart ? hoverUid : string.Empty));
                    break;

                case MarketProductKind.ItemsProduct:
                    InventoriesItem owned = player.Inventories.ConsumeItems.FirstOrDefault(item => item.ItemId == product.ContentId);
                    if (null == owned)
                    {
                        player.Inventories.ConsumeItems.Add(NewItem(product.ContentId, product.ItemCount, string.Empty));
                    }
                    else
                    {
                        owned.ItemCount += product.ItemCount;
                    }
                    break;
            }
        }

        private static InventoriesItem NewItem(int itemId, int count, string hoverUid)
        {
            return new InventoriesItem { ItemUid = Guid.NewGuid().ToString("N"), ItemId = itemId, ItemCount = count, HoverUid = hoverUid };
        }

        private IMessage GaragePurchase(Player player, GaragePurchaseMessage message)
        {
            GaragePurchaseItem row = m_GaragePurchases.FindGaragePurchase(message.GaragePurchaseId);
            message.Result = null == row || SaleKind.Prohibition == row.MarketSailKind ? EResponseResult.BadRequest
                : Pay(player, m_Payments.FindPayment(row.PaymentId), null);
            if (EResponseResult.Success == message.Result)
            {
                string hoverUid = string.IsNullOrEmpty(message.HoverUid) ? EquipedHoverUid(player) : message.HoverUid;
                message.Purchased = Grant(player, new[] { row.ProductId }, hoverUid);
            }
            return message;
        }

        private IMessage StorePurchase(Player player, StorePurchaseMessage message)
        {
            StorePurchaseItem row = m_StorePurchases.FindStorePurchase(message.StorePurchaseId);
            message.Result = null == row ? EResponseResult.BadRequest : Pay(player, m_Payments.FindPayment(row.PaymentId), message.Receipts);
            if (EResponseResult.Success == message.Result)
            {
                message.Purchased = Grant(player, row.ProductIds, EquipedHoverUid(player));
            }
            return message;
        }

        /// <summary>
        /// Equips one hover; as the garage does, every part comes off with the change of hover.
        /// </summary>
        private IMessage EquipHover(Player player, EquipHoverMessage message)
        {
            InventoriesItem hover = player.Inventories.Hovers.FirstOrDefault(item => item.ItemUid == message.HoverUid);
            if (null == hover)
            {
                message.Result = EResponseResult.BadRequest;
                return message;
            }

            foreach (InventoriesItem item in player.Inventories.Hovers)
            {
                item.Equiped = item == hover && message.Equiped;
            }
            foreach (InventoriesItem part in player.Inventories.Parts)
            {
                part.Equiped = false;
            }
            message.HoverId = hover.ItemId;
            message.Result = EResponseResult.Success;
            return message;
        }

        /// <summary>
        /// Equips one part; an equipped part of the same kind comes off and is listed in UnEquipPartIds.
        /// </summary>
        private IMessage EquipPart(Player player, EquipPartMessage message)
        {
            InventoriesItem part = player.Inventories.Parts.FirstOrDefault(item => item.ItemUid == message.PartUid);
            if (null == part)
            {
                message.Result = EResponseResult.BadRequest;
                return message;
            }

            EquipKind? kind = m_Parts.FindPart(part.ItemId)?.Equip;
            foreach (InventoriesItem other in player.Inventories.Parts)
            {
                if (message.Equiped && other != part && other.Equiped && m_Parts.FindPart(other.ItemId)?.Equip == kind)
                {
                    other.Equiped = false;
                    message.UnEquipPartIds.Add(other.ItemId);
                }
            }
            part.Equiped = message.Equiped;
            message.PartId = part.ItemId;
            message.Result = EResponseResult.Success;
            return message;
        }

        /// <summary>
        /// Puts a consumable in slot Ordered, or takes it off; an item already in that slot comes off.
        /// </summary>
        private IMessage EquipConsumeItem(Player player, EquipConsumeItemMessage message)
        {
            InventoriesItem item = player.Inventories.ConsumeItems.FirstOrDefault(owned => owned.ItemUid == message.ConsumeItemUid);
            if (null == item)
            {
                message.Result = EResponseResult.BadRequest;
                return message;
            }

            InventoriesItem other = player.Inventories.ConsumeItems.FirstOrDefault(owned => owned != item && owned.Equiped && owned.Ordered == message.Ordered);
            if (message.Equiped && null != other)
            {
                other.Equiped = false;
                other.Ordered = 0;
                message.UnEquipedConsumeItemUid = other.ItemUid;
            }
            item.Equiped = message.Equiped;
            item.Ordered = message.Equiped ? message.Ordered : 0;
            message.ConsumeId = item.ItemId;
            message.ConsumeItemCount = item.ItemCount;
            message.Ordered = item.Ordered;
            message.Result = EResponseResult.Success;
            return message;
        }

        /// <summary>
        /// Moves the tutorial on by one step and rewards it (the game shows each reply as a reward): the tutorial race
        /// with 10 diamonds and 1000 coins, each garage step with 100 coins. Any other step asked is answered with the
        /// status unchanged.
        /// </summary>
        private IMessage Tutorial(Player player, ComplatedTutorialMessage message)
        {
            var reply = new ComplatedTutorialMessage { CosmosUid = player.Uid };
            if (player.Tutorial + 1 == message.TutorialStatus)
            {
                player.Tutorial = message.TutorialStatus;
                bool race = ETutorialStatus.ComplatedTutorialGame == player.Tutorial;
                reply.DiamondCount = race ? 10 : 0;
                reply.Coin = race ? 1000 : 100;
                player.Wallet.Diamond += reply.DiamondCount;
                player.Wallet.Coin += reply.Coin;
            }
            reply.TutorialStatus = player.Tutorial;
            reply.Wallet = player.Wallet.Clone();
            return reply;
        }

        private void SpendBattery(Wallet wallet, int battery)
        {
            // A full battery starts recharging from the moment it is spent.
            if (MaxBattery <= wallet.Battery && 0 < battery)
            {
                wallet.RechargeDateTimeSeconds = Now;
            }
            wallet.Battery -= battery;
        }

        private IMessage Entrance(Player player, EntranceMessage message)
        {
            RaceLeagueItem league = m_RaceLeagues.Find(message.RaceLeagueId);
            if (null == league)
            {
                message.Result = EResponseResult.RaceLeagueIsNotOpen;
            }
            else if (!PurchaseVerify.HasWallet(player.Wallet, league))
            {
                message.Result = EResponseResult.RaceLeagueNotEnoughEntranceFee;
            }
            else
            {
                player.Wallet.Coin -= league.EntranceCoin;
                SpendBattery(player.Wallet, league.EntranceBattery);
                message.Result = EResponseResult.Success;
            }
            message.Wallet = player.Wallet.Clone();
            return message;
        }

        /// <summary>
        /// Adds a battery point for every ten minutes since the last recharge, up to the full battery.
        /// </summary>
        private IMessage Recharge(Player player, RechargeMessage message)
        {
            Wallet wallet = player.Wallet;
            long points = (Now - wallet.RechargeDateTimeSeconds) / RechargeSeconds;
            if (MaxBattery <= wallet.Battery || 0 >= points)
            {
                message.Result = EResponseResult.RechargeTimeIsNot;
            }
            else
            {
                int added = (int)Math.Min(points, MaxBattery - wallet.Battery);
                wallet.Battery += added;
                wallet.RechargeDateTimeSeconds = MaxBattery <= wallet.Battery ? Now : wallet.RechargeDateTimeSeconds + added * RechargeSeconds;
                message.Result = EResponseResult.Success;
            }
            message.Current = Now;
            message.Wallet = wallet.Clone();
            return message;
        }

        private IMessage GamerRewardDocument(Player player, string gamerRewardId)
        {
            GamerReward reward = m_Rewards.GetValueOrDefault(gamerRewardId ?? string.Empty);
            return null == reward || reward.CosmosUid != player.Uid ? null : new GamerRewardDocument { GamerReward = reward.Clone() };
        }

        /// <summary>
        /// Gives the league's winner reward for the rank once, twice over after an advertisement.
        /// </summary>
        private IMessage GamerReward(Player player, GamerRewardMessage message)
        {
            GamerReward reward = m_Rewards.GetValueOrDefault(message.GamerRewardId);
            if (null == reward || reward.CosmosUid != player.Uid || !m_ClaimedRewards.Add(reward.GamerRewardId))
            {
                return null;
            }

            RaceWinnerRewardItem winnerReward = m_WinnerRewards.Find(reward.RaceLeagueId, reward.Rank);
            message.Purchased = Grant(player, winnerReward?.ProductIds, EquipedHoverUid(player), message.BAdvertisement ? 2 : 1);
            return message;
        }

        /// <summary>
        /// The day's advertisement count, begun anew one day after its first advertisement.
        /// </summary>
        private Advertisements Advertisements(Player player)
        {
            if (AdvertisementDaySeconds < Now - player.Advertisements.ResetDateTimeSeconds)
            {
                player.Advertisements.ResetSumCount = 0;
                player.Advertisements.ResetDateTimeSeconds = Now;
            }
            return player.Advertisements;
        }

        private IMessage AdvertisementRequest(Player player, AdvertisementRequestMessage message)
        {
            Advertisements advertisements = Advertisements(player);
            player.AdvertisementRequested = advertisements.ResetSumCount < m_Advertisements.MaxRound;
            message.Result = player.AdvertisementRequested ? EResponseResult.Success : EResponseResult.AdvertisementEnough;
            message.Advertisement = advertisements.Clone();
            return message;
        }

        /// <summary>
        /// Counts a watched advertisement and gives the reward of its round.
        /// </summary>
        private IMessage AdvertisementComplated(Player player, AdvertisementComplatedMessage message)
        {
            Advertisements advertisements = Advertisements(player);
            if (!player.AdvertisementRequested)
            {
                message.Result = EResponseResult.AdvertisementWatchFailed;
            }
            else if (advertisements.ResetSumCount >= m_Advertisements.MaxRound)
            {
                message.Result = EResponseResult.AdvertisementEnough;
            }
            else
            {
                int round = ++advertisements.ResetSumCount;
                AdvertisementItem item = m_Advertisements.Items.Find(advertisement => advertisement.Round == round);
                message.Purchased = Grant(player, null == item ? null : new[] { item.ProductId }, EquipedHoverUid(player));
                message.Result = EResponseResult.Success;
            }
            player.AdvertisementRequested = false;
            message.Advertisement = advertisements.Clone();
            return message;
        }

        /// <summary>
        /// Marks the account as linked to Facebook and gives the link's reward, once an account: the data tables name no
        /// reward for it, so it is the product FacebookRewardProductId. A second link is refused (400).
        /// </summary>
        private IMessage Facebook(Player player)
        {
            if (player.FacebookLinked)
            {
                throw new InvalidOperationException("the account is already linked to Facebook");
            }
            player.FacebookLinked = true;
            player.AuthorizationKind = AuthorizationKind.Facebook;
            return new FacebookRewardMessage { Purchased = Grant(player, new[] { FacebookRewardProductId }, EquipedHoverUid(player)) };
        }
    }
}
