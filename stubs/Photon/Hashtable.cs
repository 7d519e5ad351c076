// Stand-in for Photon networking's Hashtable: a dictionary whose indexer gives null for a
// missing key.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get
            {
                object value;
                TryGetValue(key, out value);
                return value;
            }
            set { base[key] = value; }
        }

        /// <summary>
        /// Merges the given properties in; a null value removes its key, as the server does.
        /// </summary>
        internal void Merge(Hashtable props)
        {
            foreach (KeyValuePair<object, object> pair in props)
            {
                if (pair.Value == null)
                {
                    Remove(pair.Key);
                }
                else
                {
                    base[pair.Key] = pair.Value;
                }
            }
        }
    }
}
