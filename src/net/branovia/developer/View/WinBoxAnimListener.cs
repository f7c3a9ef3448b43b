/*
 * Passes OnAnimationEnded from this object to the nearest WinDialog among its parents.
 */
using UnityEngine;

namespace net.branovia.developer.View
{
    public class WinBoxAnimListener : MonoBehaviour
    {
        public void OnAnimationEnded()
        {
            GetComponentInParent<Dialogs.WinDialog>().OnAnimationEnded();
        }
    }
}
