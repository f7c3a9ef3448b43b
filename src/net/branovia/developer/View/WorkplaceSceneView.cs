/*
 * UpdateVisibility turns this scene object on only while the workplace numbered _workspaceNumber,
 * looked up in WorkplacesContainer, is purchased.
 */
using net.branovia.developer.Utils;
using UnityEngine;

namespace net.branovia.developer.View
{
    public class WorkplaceSceneView : MonoBehaviour
    {
        [SerializeField] private long _workspaceNumber;

        public void UpdateVisibility()
        {
            gameObject.SetActive(OfficeUtils.IsWorkplacePurchased(global::Helpers.WorkplacesContainer.GetWorkplace(_workspaceNumber)));
        }
    }
}
