/*
 * Rotates the object in discrete steps rather than smoothly. Every _angleDuration seconds it turns
 * by _angle degrees clockwise, because the z rotation is negative. With 30 degrees every 0.1
 * seconds, a full turn takes 1.2 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace net.branovia.developer.View
{
    public class LoadingSpinner : MonoBehaviour
    {
        [SerializeField]
        private float _angle;
        [SerializeField]
        private float _angleDuration;

        private RectTransform _rectTransform;

        private void Start()
        {
            _rectTransform = GetComponent<RectTransform>();
            // Start runs only once, so this is the only place the loop is started.
            StartCoroutine(Round());
        }

        private IEnumerator<WaitForSeconds> Round()
        {
            while (true)
            {
                yield return new WaitForSeconds(_angleDuration);
                _rectTransform.Rotate(0, 0, -_angle);
            }
        }
    }
}
