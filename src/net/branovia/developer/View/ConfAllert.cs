/*
 * Hides its own GameObject and then destroys it when OnAnimationEnded is called.
 */
using UnityEngine;

namespace net.branovia.developer.View
{
    public class ConfAllert : MonoBehaviour
    {
        public void OnAnimationEnded()
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }
}
