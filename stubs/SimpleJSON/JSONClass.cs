// Replacement for the SimpleJSON plug-in (JSONClass): a JSON object, keys in insertion order. Has is the
// game's addition.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        private readonly List<KeyValuePair<string, JSONNode>> m_Dict = new List<KeyValuePair<string, JSONNode>>();

        public override JSONNode this[string aKey]
        {
            get
            {
                int index = IndexOf(aKey);
                return index >= 0 ? m_Dict[index].Value : new JSONLazyCreator(this, aKey);
            }
            set { Add(aKey, value); }
        }

        public override JSONNode this[int aIndex]
        {
            get { return aIndex < 0 || aIndex >= m_Dict.Count ? null : m_Dict[aIndex].Value; }
            set
            {
                if (aIndex >= 0 && aIndex < m_Dict.Count)
                {
                    m_Dict[aIndex] = new KeyValuePair<string, JSONNode>(m_Dict[aIndex].Key, value);
                }
            }
        }

        public override int Count
        {
            get { return m_Dict.Count; }
        }

        public bool Has(string aKey)
        {
            return IndexOf(aKey) >= 0;
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            // Only a null key gets a fresh GUID here. An empty key is kept as a real key and
            // replaced by the next empty-key add, so repeated Add(item) calls overwrite one
            // another. SimpleJSON gives empty keys a GUID as well.
            int index = aKey == null ? -1 : IndexOf(aKey);
            KeyValuePair<string, JSONNode> pair = new KeyValuePair<string, JSONNode>(aKey ?? System.Guid.NewGuid().ToString(), aItem);
            if (index >= 0)
            {
                m_Dict[index] = pair;
            }
            else
            {
                m_Dict.Add(pair);
            }
        }

        private int IndexOf(string aKey)
        {
            return m_Dict.FindIndex(pair => pair.Key == aKey);
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder("{");
            foreach (KeyValuePair<string, JSONNode> pair in m_Dict)
            {
                if (result.Length > 1)
                {
                    result.Append(",");
                }
                result.Append("\"").Append(Escape(pair.Key)).Append("\":").Append(pair.Value == null ? "null" : pair.Value.ToString());
            }
            return result.Append("}").ToString();
        }
    }
}
