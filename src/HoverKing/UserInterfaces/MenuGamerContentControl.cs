/*
 * Shows the signed-in player's Firebase id and display name with social badges, and runs the flow
 * that links a Facebook account. FixedUpdate polls the sign-in state every physics step and sets
 * the Facebook link panel and the Facebook or Play Games badge from the stored client
 * configuration. Linking is a callback chain: Facebook authorization, Firebase linking, a server
 * link request, then a scene reload, with a progress circle shown during the chain.
 */
namespace GalroVan.HoverKing.UserInterfaces
{
    using UnityEngine;
    using UnityEngine.UI;
    using Box = UnityEngine.BoxCollider;
    using Rigid = UnityEngine.Rigidbody;

    using Firebase.Auth;
    using Facebook.Unity;

	using GalroVan.HoverKing.Backends;
	using GalroVan.HoverKing.Backends.Protocols.Games;
	using GalroVan.HoverKing.Backends.Protocols.Cosmos;

    public class MenuGamerContentControl : MonoBehaviour
    {
        [Header("Socials"), SerializeField]
        private Image facebook;
        [SerializeField]
        private Image playGames;
        [SerializeField]
        private GameObject pnLinkFacebook;
        [SerializeField]
        private RectTransform rtFacebook;
        [SerializeField]
        private RectTransform rtPlayGames;

        [Header("Gamer")]
        [SerializeField]
        private Text gameNameText;
        [SerializeField]
        private Text firebaseUidText;

        private bool bConnectedCosmos;



        /// <summary>
        /// Without a server connection both labels show a placeholder, but FixedUpdate still
        /// overwrites them once a Firebase user is present.
        /// </summary>
        public void Initialize(bool bConnectedCosmos)
        {
            this.bConnectedCosmos = bConnectedCosmos;
            OnStart();
        }

        private void OnStart()
        {
            if (false == bConnectedCosmos)
            {
                gameNameText.text = "Developments";
                firebaseUidText.text = "Developments";
            }
        }

        private void FixedUpdate()
        {
            if (null != AuthorizationServices.Instance && AuthorizationServices.Instance.IsLogginedFirebase())
            {
                var auth = AuthorizationServices.Instance.GetAuth();
                // A Firebase login without a current user leaves every panel unchanged for this
                // step.
                if (null == auth.CurrentUser)
                {
                    Debug.Log("MenuGamerContentControl, Firebase is not authenticate.");
                    return;
                }

                var clientConfiguration = GameManager.Instance.LoadConfiguration();
                if (null != clientConfiguration)
                {
                    // Facebook sign-in hides the link panel and shows the Facebook badge. Play
                    // Games shows the link panel and the Play Games badge. Any other kind shows
                    // the link panel and no badge.
                    switch (clientConfiguration.Authorization)
                    {
                        case AuthorizationKind.Facebook:
                            pnLinkFacebook.SetActive(false);
                            rtFacebook.gameObject.SetActive(true);
                            rtPlayGames.gameObject.SetActive(false);
                            break;
                        
                        case AuthorizationKind.PlayGames:
                            pnLinkFacebook.SetActive(true);
                            rtFacebook.gameObject.SetActive(false);
                            rtPlayGames.gameObject.SetActive(true);
                            break;
                        
                        default:
                            pnLinkFacebook.SetActive(true);
                            rtFacebook.gameObject.SetActive(false);
                            rtPlayGames.gameObject.SetActive(false);
                            break;
                    }
                }

                var user = auth.CurrentUser;
                if (null != user) {
                    firebaseUidText.text = user.UserId;
                    gameNameText.text = user.DisplayName;
                }
            }
            else
            {
                pnLinkFacebook.SetActive(true);
            }
        }

        public void OnClicked_LinkFacebook()
        {
            // Ignored while GameManager.Instance.Columbus is set.
            if (null != GameManager.Instance.Columbus)
                return;
            
            GameManager.Instance.MakeProgressCircle();
            AuthorizationServices.Instance.AuthorizeFacebook(OnDoItAuthorizeFacebook);
        }

        /// <summary>
        /// Result of the Facebook authorization: on success the Facebook account is linked to the
        /// Firebase user; on failure the progress circle is removed.
        /// </summary>
        private async void OnDoItAuthorizeFacebook(bool bSuccess, string error)
        {
            if (true == bSuccess) {
                await AuthorizationServices.Instance.LinkWithFacebook(OnComplatedLinkFacebook);
            }
            else {
                GameManager.Instance.RemoveProgressCircle();
            }
        }

        /// <summary>
        /// Result of the Firebase link: a failure signs out of the Facebook SDK and removes the
        /// progress circle, and a success asks the server to record the link.
        /// </summary>
        private void OnComplatedLinkFacebook(bool bSuccess, string error)
        {
            Debug.Log(string.Format("MainMenuContentControl, Link With Facebook, bSuccess :{0}, Error : {1}", bSuccess, error));
            if (bSuccess) {
                GameManager.Instance.RequestFacebookLin(OnCompletedLinkFacebookFromCosmos);
            }
            else {
                FB.LogOut();
                GameManager.Instance.RemoveProgressCircle();
            }
        }

        /// <summary>
        /// Result of the server request: with no reply, the circle is removed and the version scene
        /// reloaded. Otherwise the purchases in the reply are applied first, and the scene reloads
        /// in their callback.
        /// </summary>
        private void OnCompletedLinkFacebookFromCosmos(FacebookRewardMessage message)
        {
            if (null == message) {
                GameManager.Instance.RemoveProgressCircle();
                GameManager.Instance.LoadScene(GameManager.GameVersionSceneName, string.Empty, string.Empty);
                return;
            }

            GameManager.Instance.MakePurchased(message.Purchased, () => 
            {
                GameManager.Instance.LoadScene(GameManager.GameVersionSceneName, string.Empty, string.Empty);
            });
        }
    }
}
