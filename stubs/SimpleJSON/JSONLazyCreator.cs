// Replacement for the SimpleJSON plug-in (JSONLazyCreator): what a missing key reads as. It equals null
// until something is assigned through it; then it adds the new value to its parent.
namespace SimpleJSON
{
    internal class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Node;
        private readonly string m_Key;

        public JSONLazyCreator(JSONNode aNode)
        {
            m_Node = aNode;
        }

        public JSONLazyCreator(JSONNode aNode, string aKey)
        {
            m_Node = aNode;
            m_Key = aKey;
        }

        private T Set<T>(T aVal) where T : JSONNode
        {
            if (m_Key == null)
            {
                m_Node.Add(aVal);
            }
            else
            {
                m_Node.Add(m_Key, aVal);
            }
            m_Node = null;
            return aVal;
        }

        public override JSONNode this[int aIndex]
        {
            get { return new JSONLazyCreator(this); }
            set { Set(new JSONArray()).Add(value); }
        }

        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this, aKey); }
            set { Set(new JSONClass()).Add(aKey, value); }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            Set(new JSONClass()).Add(aKey, aItem);
        }

        public override void Add(JSONNode aItem)
        {
            Set(new JSONArray()).Add(aItem);
        }

        /// <summary>
        /// Reading AsInt or AsBool here adds nothing to the parent; SimpleJSON's lazy creator adds
        /// a default value then.
        /// </summary>
        public override string Value
        {
            get { return string.Empty; }
            set { Set(new JSONData(value)); }
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
