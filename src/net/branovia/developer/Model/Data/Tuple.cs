/*
 * Two-item pair whose items are set once in the constructor and exposed read-only. It is a
 * separate type from System.Tuple.
 */
using System;
using UnityEngine;

namespace net.branovia.developer.Model.Data
{
    public class Tuple<U, V>
    {
        private readonly U _item1;
        private readonly V _item2;

        public Tuple(U item1, V item2)
        {
            _item1 = item1;
            _item2 = item2;
        }

        public U Item1 {
            get { return _item1; }
        }

        public V Item2 {
            get { return _item2; }
        }
    }
}
