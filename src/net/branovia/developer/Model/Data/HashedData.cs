/*
 * Base for a named value stored as a SimpleSQL row keyed by PrefName, together with a hash string.
 * Subclasses supply the default value and the test for it. GetStringForHash returns the text a
 * caller hashes. Reset puts the value back to the default and empties the hash. HashedLong and
 * HashedString are the concrete forms.
 */
using net.branovia.developer.Helpers;
using SimpleSQL;
using UnityEngine;

namespace net.branovia.developer.Model.Data
{
    public abstract class HashedData<T>
    {
        protected HashedData(	string prefName, T value, string hash)
        {	PrefName = prefName;
            Value = value;
            Hash = hash;}

        public HashedData(	string name)
        {
            PrefName = name;}

        [PrimaryKey]
        public string PrefName { get; set; }
        public T Value { get; set; }
        public string Hash { get; set; }
        public abstract bool IsDefault();
        protected abstract T GetDefault();

        public string GetStringForHash()
        {
            // The leading empty string makes this a string concatenation. Example: name "coins"
            // with value 25 gives "coins25".
            return string.Empty + PrefName + Value;
        }

        public void Reset()
        {
            Value = GetDefault();
            // The hash is emptied here, not recomputed for the default value.
            Hash = string.Empty;
        }

        protected HashedData()
        {
        }
    }

    public class HashedLong : HashedData<long>
    {
        public HashedLong(string name, long value, string hash) : base(name, value, hash)
        {
        }

        public override bool IsDefault()
        {
            return Value == 0L;
        }

        protected override long GetDefault()
        {
            return 0L;
        }

        /// <summary>
        /// A name-only constructor starts at the type's default value with an empty hash.
        /// </summary>
        public HashedLong(string name) : this(name, 0, string.Empty)
        {
        }

        public HashedLong()
        {
        }
    }

    public class HashedString : HashedData<string>
    {
        public HashedString(string name, string value, string hash) : base(name, value, hash)
        {
        }

        public override bool IsDefault()
        {
            // A null Value does not count as default, because string.Empty.Equals(null) is false.
            return string.Empty.Equals(Value);
        }

        protected override string GetDefault()
        {
            return string.Empty;
        }

        public HashedString(string name) : this(name, string.Empty, string.Empty)
        {
        }

        public HashedString()
        {
        }
    }
}
