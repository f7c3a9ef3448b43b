using System;
using UnityEngine;

namespace net.branovia.developer.Helpers
{
    /// <summary>
    /// Front of the sign-in service, through UnityEngine.Social: sign-in, achievements and the
    /// popularity leaderboard. A single instance is kept across scene loads.
    /// </summary>
    public class ServicesHelper : MonoBehaviour
    {
        private static ServicesHelper _instance;

        public delegate void ActionCompletedHandler(bool success);

        public static ServicesHelper Instance
        {
            get { return _instance; }
        }

        private void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
            }
            else
            {
                _instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }

        public bool IsSignedInServices()
        {
            return Social.localUser.authenticated;
        }

        public void SignInServices(ActionCompletedHandler completedHandler)
        {
            Social.localUser.Authenticate(success => completedHandler(success));
        }

        /// <summary>
        /// Signs in first when needed, then opens the service's achievements screen.
        /// </summary>
        public void ShowAchevs(ActionCompletedHandler completedHandler)
        {
            RunSignedIn(Social.ShowAchievementsUI, completedHandler);
        }

        public void ShowLeaderbord(ActionCompletedHandler completedHandler)
        {
            RunSignedIn(Social.ShowLeaderboardUI, completedHandler);
        }

        /// <summary>
        /// Reports the achievement as complete; the service keeps nothing while signed out.
        /// </summary>
        public void SendAchiev(string achievementId)
        {
            Social.ReportProgress(achievementId, 100.0, success =>
                Debug.Log("[ServicesHelper] SendAchiev : " + achievementId + "; " + success));
        }

        public void SendPopularity(long popularity)
        {
            Social.ReportScore(popularity, Constants.LeaderboardRatingOfDevelopersPopularity, success =>
                Debug.Log("[ServicesHelper] SendPopularity : " + popularity + "; " + success));
        }

        private void RunSignedIn(Action action, ActionCompletedHandler completedHandler)
        {
            if (IsSignedInServices())
            {
                action();
                completedHandler(true);
                return;
            }
            Social.localUser.Authenticate(success =>
            {
                if (success)
                {
                    action();
                }
                completedHandler(success);
            });
        }
    }
}
