using System.Linq;
using Helpers;
using Model;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Utils;
using UnityEngine;

namespace net.branovia.developer.Scene
{
    /// <summary>
    /// Conference and competition scenes: lists the events of a kind, takes the entry price, runs
    /// the event's dialog and pays the rewards and the trophy of a win.
    /// </summary>
    public class ConfCompetitionScene : MonoBehaviour
    {
        /// <summary>
        /// A competition is won in the first three places.
        /// </summary>
        private const int MaxWinningPlace = 3;

        private void Start()
        {
            ShowNextHelp();
        }

        /// <summary>
        /// Shows the first of the scene's hints not seen yet; closing it shows the next, so they
        /// come in order, one per step, as the room's opening hints do.
        /// </summary>
        private void ShowNextHelp()
        {
            HelpScene helpScene = GetComponent<HelpScene>();
            new[]
            {
                HelpType.HELP_45_CC_GREETINGS,
                HelpType.HELP_46_CC_DESCRIPTION,
                HelpType.HELP_47_CC_CONF_DESCRIPTION,
                HelpType.HELP_48_CC_REQ_DESCRITION
            }.Any(type => helpScene.ShowHelp(type, help => ShowNextHelp()));
        }

        public void ShowConfCompetitions(ConfCompetitionType type)
        {
            FindObjectOfType<SceneDialogs>().ShowConfCompetitionListDialog(ReqConfCompetitionContainer.GetConfCompetitions(type));
        }

        /// <summary>
        /// Entering costs the event's price in cash; without it the no-money dialog shows instead.
        /// </summary>
        public void ShowConfCompetition(ConfCompetition confCompetition)
        {
            SceneDialogs sceneDialogs = FindObjectOfType<SceneDialogs>();
            if (PlayerStateContainer.GetCashMoney() < confCompetition.Price)
            {
                sceneDialogs.ShowNoEnoughMoneyDialog();
                return;
            }
            PlayerStateContainer.AddCashMoney(-confCompetition.Price);
            Messenger.Broadcast(Constants.MessagePlayerStateChanged);
            switch (confCompetition.Type)
            {
                case ConfCompetitionType.MedalCompetition:
                case ConfCompetitionType.CupCompetition:
                    sceneDialogs.ShowCompetitionDialog(confCompetition, (competition, place) => OnConfCompetitionEnded(competition, place <= MaxWinningPlace));
                    break;
                case ConfCompetitionType.ListenConf:
                    sceneDialogs.ShowListenConfDialog(confCompetition, OnConfCompetitionEnded);
                    break;
                case ConfCompetitionType.TalkConf:
                    sceneDialogs.ShowTalkConfDialog(confCompetition, OnConfCompetitionEnded);
                    break;
            }
        }

        /// <summary>
        /// A win pays the rewards, gives the trophy upgrade bought and applied, and shows the win
        /// dialog; a loss gives nothing.
        /// </summary>
        private void OnConfCompetitionEnded(ConfCompetition confCompetition, bool won)
        {
            Debug.Log("[ConfCompetitionScene] OnConfCompetitionEnded : " + confCompetition.NameKey + "; won=" + won);
            if (!won)
            {
                return;
            }
            PlayerStateContainer.AddExp(confCompetition.Exp);
            PlayerStateContainer.AddCashMoney(confCompetition.Money);
            PlayerStateContainer.AddPopularity(confCompetition.Popularity);
            UpgradeUtils.SetUpgradePurchased(confCompetition.UpgradeType);
            UpgradeUtils.ActivateUpgrade(confCompetition.UpgradeType);
            Messenger.Broadcast(Constants.MessageUpgradesChanged);
            Messenger.Broadcast(Constants.MessagePlayerStateChanged);
            FindObjectOfType<SceneDialogs>().ShowWinDialog(confCompetition);
            GetComponent<HelpScene>().ShowHelp(HelpType.HELP_49_CC_COMPLETE, null);
        }
    }
}
