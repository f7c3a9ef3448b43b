/*
 * Starts program writing from the room: nothing happens without a PC, and otherwise the PC dialog
 * opens, either directly or after a program type is chosen.
 */
using Dialogs;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Model.Data;
using net.branovia.developer.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Messenger = net.branovia.developer.Helpers.Messenger;

namespace net.branovia.developer.Scene
{
    public class RoomScene : MonoBehaviour
    {
        public void StartWriteProgramm()
        {
            if (PcUpgradeUtils.GetPc() == null)
            {
                return;
            }
            if (ProgrammUtils.GetCurentProgramm() != null)
            {
                FindObjectOfType<SceneDialogs>().ShowPcDialog();
            }
            else
            {
                // The hidden callback checks again for a current program, so closing the type
                // dialog without choosing one does not open the PC dialog.
                FindObjectOfType<SceneDialogs>().ShowProgrammTypeDialog(dialog =>
                {
                    if (ProgrammUtils.GetCurentProgramm() != null)
                    {
                        FindObjectOfType<SceneDialogs>().ShowPcDialog();
                    }
                }
                );
            }
        }
    }
}
