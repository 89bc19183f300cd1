/*
 * Runs the garage tutorial as a chain of steps. The saved tutorial status picks which step popup
 * to show. The player's purchase or equip in the base garage comes back through the overridden
 * hooks, and each hook asks the Cosmos backend to record the next status. The server's reply
 * grants a reward, stores the new wallet and status, and re-runs OnStarted so the following step
 * starts. The statuses run ComplatedTutorialGame, GetHover, EquipHover, GetPart, GetItem, then
 * EquipItem, which shows a completion popup whose click logs analytics and loads the main menu.
 */
using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.UserInterfaces;
using System.Collections;
using UnityEngine;
using Firebase.Analytics;
using GalroVan.Models;

namespace GalroVan.HoverKing.Scenes
{
    public class TutorialGarageRoomControl : GarageRoomControl
    {
        /// <summary>
        /// The popups below stay inactive until a step shows them. Each OnClicked handler only
        /// hides its popup and never changes the tutorial status, which moves forward only through
        /// the server reply in OnComplatedTutorial.
        /// </summary>
        [Header("Tutorials")]
        [Header("2.Tutorial Get Hover")]
        [SerializeField]
        private GameObject m_TutorialHoverGet;
        [Header("3.Tutorial Equip Hover")]
        [SerializeField]
        private GameObject m_TutorialHoverEquip;
        [Header("4.ComplatedTutorialGetPart")]
        [SerializeField]
        private GameObject m_TutorialPartGet;
        [Header("5.ComplatedTutorialGetItem")]
        [SerializeField]
        private GameObject m_TutorialItemGet;
        [Header("6.ComplatedTutorialEquipItem")]
        [SerializeField]
        private GameObject m_TutorialItemEquip;
        [Header("Complated Tutorial.")]
        [SerializeField]
        private GameObject m_TutorialComplated;

        /// <summary>
        /// Realtime-since-startup stamp taken in DoItTutorial when the latest step popup appears.
        /// The completion popup does not set it, so if no step popup appeared in this scene it is
        /// zero and the logged duration equals seconds since app start.
        /// </summary>
        private float m_ProcessTime;
        // Garage Viewer에서 완료된 튜토리얼을 클릭했을때 메인 메뉴로 돌아가도록.
        private bool m_bCanGoMainMenu;

        public void OnClickedTutorialHoverGet()
        {
            m_TutorialHoverGet.SetActive(false);
        }

        public void OnClickedTutorialHoverEquip()
        {
            m_TutorialHoverEquip.SetActive(false);
        }

        public void OnClickedTutorialPartGet()
        {
            m_TutorialPartGet.SetActive(false);
        }

        public void OnClickedTutorialItemGet()
        {
            m_TutorialItemGet.SetActive(false);
        }

        public void OnClickedTutorialItemEquip()
        {
            m_TutorialItemEquip.SetActive(false);
        }

        public void OnClickedTutorialComplated()
        {
            m_TutorialComplated.SetActive(false);
            float endTime = Time.realtimeSinceStartup;
            // Example: a popup stamped at 120.0 s and this click at 185.5 s give elapsed 65.5,
            // which is logged as the duration parameter. The stamp is then reset to zero.
            float elapsed = endTime - m_ProcessTime;

            m_ProcessTime = 0.0f;

            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialComplete,
                new Parameter(FirebaseEvents.ParamsKind, ETutorialStatus.ComplatedTutorialGame.ToString()),
                new Parameter(FirebaseEvents.ParamsDuration, elapsed));

            // 튜토리얼을 완료하였음
            SocialAchievements.ComplatedArchievement("YOUR_TUTORIAL_ACHIEVEMENT_ID", 100.0f);

            // No status request is sent here, because ComplatedTutorialEquipItem is the last
            // status RequestComplatedTutorial can ask for.
            GameManager.Instance.LoadScene(GameManager.SceneMainMenuName, "DES_ARRIVE_PLANET", string.Empty);
        }

        protected override void OnStarted()
        {
            // With no owner gamer, the garage starts with no tutorial step, and this override
            // draws no inventories.
            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (ownerGamer == null)
            {
                return;
            }

            ETutorialStatus tutorialStatus = GameManager.Instance.GetBearerGamer().CosmosGamer.Content.TutorialStatus;
            // Inventories are drawn only for statuses at or past ComplatedTutorialEquipHover in
            // the enum's numeric order. For the hover-buy and hover-equip steps, this override
            // does not draw them.
            if (tutorialStatus >= ETutorialStatus.ComplatedTutorialEquipHover)
            {
                DrawMyInventories(ownerGamer);
            }

            // Each case starts the step after the stored status, e.g. ComplatedTutorialGetPart
            // leads to the item-buy step. Any status not listed starts no step.
            switch (tutorialStatus)
            {
                case ETutorialStatus.ComplatedTutorialGame:
                    ProcessTutorialHoverGet(ownerGamer);
                    break;

                case ETutorialStatus.ComplatedTutorialGetHover:
                    ProcessTutorialHoverEquip(ownerGamer);
                    break;

                case ETutorialStatus.ComplatedTutorialEquipHover:
                    ProcessTutorialPartGet(ownerGamer);
                    break;

                case ETutorialStatus.ComplatedTutorialGetPart:
                    ProcessTutorialItemGet(ownerGamer);
                    break;

                case ETutorialStatus.ComplatedTutorialGetItem:
                    ProcessTutorialItemEquip(ownerGamer);
                    break;

                case ETutorialStatus.ComplatedTutorialEquipItem:
                    ProcessTutorialComplated();
                    break;
            }
        }

        protected override bool IsDescend()
        {
            return true;
        }

        protected override bool CanGoMainMenu()
        {
            return m_bCanGoMainMenu;
        }

        /// <summary>
        /// Any hover equip reports the hover-equip step. RequestComplatedTutorial drops it with an
        /// error log unless the stored status is ComplatedTutorialGetHover, so equips at other
        /// steps send nothing.
        /// </summary>
        protected override void OnComplatedEquipedHover(int hoverId)
        {
            BearerGamer bearerGamer = GameManager.Instance.GetBearerGamer();
            if (bearerGamer == null)
            {
                return;
            }

            RequestComplatedTutorial(ETutorialStatus.ComplatedTutorialEquipHover);
        }

        /// <summary>
        /// Accepted by RequestComplatedTutorial only while the stored status is
        /// ComplatedTutorialGetItem.
        /// </summary>
        protected override void OnComplatedEquipedConsumeItem(int consumeItemId)
        {
            RequestComplatedTutorial(ETutorialStatus.ComplatedTutorialEquipItem);
        }

        protected override void OnComplatedPurchase(ProductItem product)
        {
            // Maps the purchased product kind to the buy step it finishes, and other kinds request
            // nothing. An out-of-order buy, such as parts while still at ComplatedTutorialGame, is
            // rejected in RequestComplatedTutorial.
            switch (product.ProductKind)
            {
                case Backends.Protocols.Games.MarketProductKind.HoversProduct:
                    RequestComplatedTutorial(ETutorialStatus.ComplatedTutorialGetHover);
                    break;

                case Backends.Protocols.Games.MarketProductKind.PartsProduct:
                    RequestComplatedTutorial(ETutorialStatus.ComplatedTutorialGetPart);
                    break;

                case Backends.Protocols.Games.MarketProductKind.ItemsProduct:
                    RequestComplatedTutorial(ETutorialStatus.ComplatedTutorialGetItem);
                    break;
            }

            // Base purchase handling runs after the tutorial check for every product kind, whether
            // or not a request was sent.
            base.OnComplatedPurchase(product);
        }

        /// <summary>
        /// Runs while the stored status is ComplatedTutorialGame, with the hover section opened
        /// first. With no hover owned or equipped, the popup starts with zero delay, so
        /// DoItTutorial skips its wait loop and shows it during the StartTutorial call.
        /// </summary>
        private void ProcessTutorialHoverGet(Games.OwnerGamer ownerGamer)
        {
            // 호버 튜토리얼을 하는 중
            // Purchase를 갔다왔는지 체크 하기 위해서 필요합니다.
            ActivateSections(UserInterfaces.GarageSection.SectionKind.SectionKindHovers);
            // An owned hover finishes the buy step at once without a popup, and the server reply
            // then re-runs OnStarted for the equip step.
            if (ownerGamer.Inventories.Hovers.Count > 0)
            {
                RequestComplatedTutorial(ETutorialStatus.ComplatedTutorialGetHover);
                return;
            }

            // This is reached only with an empty inventory but a hover already equipped; that
            // player has a hover too, so the buy step is passed the same way.
            if (ownerGamer.CurrentHoverId > 0)
            {
                RequestComplatedTutorial(ETutorialStatus.ComplatedTutorialGetHover);
                return;
            }

            // 호버를 새롭게 구매하는 방법으로만 진행 함.
            StartTutorial(0.0f, m_TutorialHoverGet, ETutorialStatus.ComplatedTutorialGetHover);
        }

        private void ProcessTutorialHoverEquip(Games.OwnerGamer ownerGamer)
        {
            // This step opens no garage section, and its popup appears after a one-second wait.
            StartTutorial(1.0f, m_TutorialHoverEquip, ETutorialStatus.ComplatedTutorialEquipHover);
        }

        private void ProcessTutorialPartGet(Games.OwnerGamer ownerGamer)
        {
            // The part-buy step opens SectionKindColors, while both item steps open
            // SectionKindItems.
            ActivateSections(UserInterfaces.GarageSection.SectionKind.SectionKindColors);
            StartTutorial(1.0f, m_TutorialPartGet, ETutorialStatus.ComplatedTutorialGetPart);
        }

        private void ProcessTutorialItemGet(Games.OwnerGamer ownerGamer)
        {
            ActivateSections(UserInterfaces.GarageSection.SectionKind.SectionKindItems);
            StartTutorial(1.0f, m_TutorialItemGet, ETutorialStatus.ComplatedTutorialGetItem);
        }

        private void ProcessTutorialItemEquip(Games.OwnerGamer ownerGamer)
        {
            ActivateSections(UserInterfaces.GarageSection.SectionKind.SectionKindItems);
            StartTutorial(1.0f, m_TutorialItemEquip, ETutorialStatus.ComplatedTutorialEquipItem);
        }

        private void ProcessTutorialComplated()
        {
            // Shown at once, with no begin analytics event and no m_ProcessTime stamp.
            m_TutorialComplated.SetActive(true);
        }

        private void RequestComplatedTutorial(ETutorialStatus complatedTutorialStatus)
        {
            // The owner supplies the GUID sent to the server, and the bearer holds the stored
            // status checked below. If either is missing, nothing is sent and nothing is logged.
            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (ownerGamer == null)
            {
                return;
            }

            // 현재 GameManager.Instance.GetBearerGamer().CosmosGamer.Content.TutorialStatus의 값이 요청한 값의 이전 상태값이여야 함.
            BearerGamer bearerGamer = GameManager.Instance.GetBearerGamer();
            if (bearerGamer == null)
            {
                return;
            }

            // Stays false for any requested status not listed, such as ComplatedTutorialGame, so
            // such a call only logs an error. Example: stored GetHover with requested EquipHover
            // passes, but requested GetPart fails.
            bool bAvailableRequest = false;
            switch (complatedTutorialStatus)
            {
                // [인벤토리 - 상점에서 호버 구매 완료시] ComplatedTutorialGame 상태인 경우에 요청 가능
                case ETutorialStatus.ComplatedTutorialGetHover:
                    bAvailableRequest = (bearerGamer.CosmosGamer.Content.TutorialStatus == ETutorialStatus.ComplatedTutorialGame);
                    break;

                // [인벤토리 - 호버 장착 완료시] ComplatedTutorialGetHover 상태인 경우에 요청 가능
                case ETutorialStatus.ComplatedTutorialEquipHover:
                    bAvailableRequest = (bearerGamer.CosmosGamer.Content.TutorialStatus == ETutorialStatus.ComplatedTutorialGetHover);
                    break;

                // [인벤토리 - 상점에서 파츠 구매 완료시] ComplatedTutorialEquipHover 상태인 경우에 요청 가능
                case ETutorialStatus.ComplatedTutorialGetPart:
                    bAvailableRequest = (bearerGamer.CosmosGamer.Content.TutorialStatus == ETutorialStatus.ComplatedTutorialEquipHover);
                    break;

                // [인벤토리 - 구매 완료시] ComplatedTutorialGetPart 상태인 경우에 요청 가능
                case ETutorialStatus.ComplatedTutorialGetItem:
                    bAvailableRequest = (bearerGamer.CosmosGamer.Content.TutorialStatus == ETutorialStatus.ComplatedTutorialGetPart);
                    break;

                // [인벤토리 - 부스터 혹은 실드 아이템 장착 완료시] ComplatedTutorialGetItem 상태인 경우에 요청 가능
                case ETutorialStatus.ComplatedTutorialEquipItem:
                    bAvailableRequest = (bearerGamer.CosmosGamer.Content.TutorialStatus == ETutorialStatus.ComplatedTutorialGetItem);
                    break;
            }

            if (bAvailableRequest == true)
            {
                // The stored status changes only when the reply reaches OnComplatedTutorial, so
                // until then the check above still compares against the value from before the
                // request.
                GameManager.Instance.Cosmos.RequestComplatedTutorial(ownerGamer.GetGuid(), complatedTutorialStatus, OnComplatedTutorial);
            }
            else
            {
                // 변경할 수 없는 상황인데 호출 신호가 들어왔음.
                Debug.LogErrorFormat("Tutorial is not request. Complated Tutorial : {0}, Current Tutorial : {1}", complatedTutorialStatus, bearerGamer.CosmosGamer.Content.TutorialStatus);
            }
        }

        private void OnComplatedTutorial(ComplatedTutorialMessage message)
        {
            // Response Complated Tutorial
            GameManager.Instance.CreateRewardResourceMessageBoxContent(message.DiamondCount, message.Coin, message.Battery, () =>
            {
                // The wallet and status are applied only inside the reward box's callback. The
                // status is set before OnStarted because OnStarted reads it to pick the next step;
                // a reply with ComplatedTutorialEquipHover leads to drawn inventories and the
                // part-buy step.
                GameManager.Instance.GetOwnerGamer().SetWallet(message.Wallet);

                // 지갑을 지급하고 튜토리얼 상태를 변경 시킴.
                GameManager.Instance.GetBearerGamer().CosmosGamer.Content.TutorialStatus = message.TutorialStatus;
                OnStarted();
            });
        }

        private void StartTutorial(float seconds, GameObject tutorialObj, ETutorialStatus startTutorial)
        {
            // A missing owner skips both the begin event and the popup.
            OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
            if (ownerGamer == null)
            {
                return;
            }

            // 튜토리얼 시작을 로그로 남김.
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialBegin, FirebaseEvents.ParamsKind, startTutorial.ToString());

            // The begin event is tagged with the status this step completes, not the stored one.
            // The popup then appears from the coroutine after the delay.
            StartCoroutine(DoItTutorial(seconds, tutorialObj));
        }

        private IEnumerator DoItTutorial(float seconds, GameObject tutorialObj)
        {
            float currentSeconds = 0.0f;
            // Waits by adding Time.fixedDeltaTime once per physics step, so with a 0.02 s fixed
            // step a 1.0 s delay takes about 50 steps. A zero delay skips the loop, and the popup
            // is shown before StartCoroutine returns.
            while (currentSeconds < seconds)
            {
                currentSeconds += Time.fixedDeltaTime;
                yield return new WaitForFixedUpdate();
            }

            // The stamp is taken as the popup appears, so the duration logged at completion leaves
            // out the wait before it.
            m_ProcessTime = Time.realtimeSinceStartup;
            tutorialObj.SetActive(true);
        }
    }
}
