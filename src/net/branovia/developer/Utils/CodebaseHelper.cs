using System.Collections.Generic;
using UnityEngine;

namespace net.branovia.developer.Utils
{
    /// <summary>
    /// Source of the code the keyboard prints: the text of Resources/Codebase, read once. A single
    /// instance is kept across scene loads.
    /// </summary>
    public class CodebaseHelper : MonoBehaviour
    {
        private const string CodebaseResource = "Codebase";

        private static CodebaseHelper _instance;

        private string _codebase;

        public static CodebaseHelper Instance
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
                _codebase = Resources.Load<TextAsset>(CodebaseResource).text.Replace("\r", string.Empty);
                DontDestroyOnLoad(gameObject);
            }
        }

        /// <summary>
        /// The whole code text, starting at the beginning of a random line and wrapping round to it.
        /// </summary>
        public List<char> GetRandomCodeChars()
        {
            int start = _codebase.IndexOf('\n', Random.Range(0, _codebase.Length)) + 1;
            return new List<char>(_codebase.Substring(start) + _codebase.Substring(0, start));
        }
    }
}
