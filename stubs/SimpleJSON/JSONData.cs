// Replacement for the SimpleJSON plug-in (JSONData): a plain value, kept as text and written as a JSON
// string (or raw, with DontEscape).
namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        private string m_Data;

        public JSONData(string aData)
        {
            m_Data = aData;
        }

        public JSONData(int aData)
        {
            AsInt = aData;
        }

        public override string Value
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        public override string ToString()
        {
            return DontEscape ? m_Data : "\"" + Escape(m_Data ?? string.Empty) + "\"";
        }
    }
}
