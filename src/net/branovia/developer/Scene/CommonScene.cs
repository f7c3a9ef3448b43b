/*
 * The instance in each scene starts that scene's music and subscribes to the level-up and
 * hospitalization messages until it is destroyed. It also calls the games payout once a second.
 * Dialogs and toasts go through the scene's SceneDialogs, which is looked up on each call.
 * Rewarded video plays through the Appodeal client with this object as its callback listener.
 */
using AppodealAds.Unity;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace net.branovia.developer.Scene
{
    /// <summary>
    /// Runs in every scene: moves between scenes, starts the scene's music, pays the published games,
    /// tells of a new level and of a stay in hospital, and plays the rewarded video for its listeners.
    /// </summary>
    public class CommonScene : MonoBehaviour, IRewardedVideoAdListener
    {
        public delegate void VideoShownHandler();

        [SerializeField]
        private string _musicName;

        /// <summary>
        /// Listeners stay after a video ends. Each one must remove itself, or it runs again on the
        /// next finished video.
        /// </summary>
        private event VideoShownHandler VideoShown;

        private void Start()
        {
            MusicPlayer.Instance.PlayMusic(_musicName);
            Messenger.AddListener(Constants.MessagePlayerLevelUp, ShowNewLevelDialog);
            Messenger.AddListener(Constants.MessagePlayerHospitalized, ShowHospitalizedToast);
            // EarnByGames runs at once and then every second of scaled time while this object
            // lives. ProgrammUtils.EarnByGames pays only when its payout time has passed.
            InvokeRepeating("EarnByGames", 0f, 1f);
        }

        private void OnDestroy()
        {
            Messenger.RemoveListener(Constants.MessagePlayerLevelUp, ShowNewLevelDialog);
            Messenger.RemoveListener(Constants.MessagePlayerHospitalized, ShowHospitalizedToast);
        }

        public void ChangeScene(SceneType sceneType)
        {
            Debug.Log("[CommonScene] ChangeScene : " + sceneType);
            // The enum value's ToString is loaded as a scene name, so each SceneType must match a
            // scene in the build.
            SceneManager.LoadScene(sceneType.ToString());
        }

        /// <summary>
        /// Every scene wears the skin of the player's current room.
        /// </summary>
        public global::Model.Skin GetSkin()
        {
            // This casts the room upgrade's Type straight to Skin, so the two enums must keep
            // matching values.
            return (global::Model.Skin) UpgradeUtils.GetCurrentRoom().Type;
        }

        public void ShowPremPurchasesDialog()
        {
            FindObjectOfType<SceneDialogs>().ShowPremPurchaseItemsDialog(null);
        }

        /// <summary>
        /// Redraws every shown text in the current language.
        /// </summary>
        public void OnLanguageChanged()
        {
            foreach (LocalizedText localizedText in GetComponentsInChildren<LocalizedText>())
            {
                localizedText.UpdateText();
            }
        }

        public void AddVideoListener(VideoShownHandler listener)
        {
            VideoShown += listener;
        }

        public void RemoveVideoListener(VideoShownHandler listener)
        {
            VideoShown -= listener;
        }

        public void PlayVideo()
        {
            IAppodealAdsClient client = AppodealAdsClientFactory.GetAppodealAdsClient();
            // The callbacks are set again before each show, so this scene's object receives the
            // result.
            client.setRewardedVideoCallbacks(this);
            client.show(Appodeal.REWARDED_VIDEO);
        }

        public void onRewardedVideoFinished(double amount, string name)
        {
            Debug.Log("[CommonScene] onRewardedVideoFinished : " + amount + " " + name);
            // VideoShown is null when no listener was added; the amount and name are only logged.
            if (VideoShown != null)
            {
                VideoShown();
            }
        }

        private void ShowNewLevelDialog()
        {
            FindObjectOfType<SceneDialogs>().ShowNewLevelDialog();
        }

        private void ShowHospitalizedToast()
        {
            FindObjectOfType<SceneDialogs>().ShowToast("player_hospitalized_message", RecreationUtils.GetHospitalizePrice());
        }

        private void EarnByGames()
        {
            ProgrammUtils.EarnByGames();
        }
    }
}
