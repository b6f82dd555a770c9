// Replacement for the SimpleJSON plug-in (JSONArray): a JSON array.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNode this[int aIndex]
        {
            get { return aIndex < 0 || aIndex >= m_List.Count ? new JSONLazyCreator(this) : m_List[aIndex]; }
            set
            {
                if (aIndex < 0 || aIndex >= m_List.Count)
                {
                    m_List.Add(value);
                }
                else
                {
                    m_List[aIndex] = value;
                }
            }
        }

        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this); }
            set { m_List.Add(value); }
        }

        public override int Count
        {
            get { return m_List.Count; }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(aItem);
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder("[");
            for (int i = 0; i < m_List.Count; i++)
            {
                result.Append(i > 0 ? "," : string.Empty).Append(m_List[i] == null ? "null" : m_List[i].ToString());
            }
            return result.Append("]").ToString();
        }
    }
}
