// Replacement for the SimpleJSON plug-in (JSONNode): a JSON value. A missing key reads as a node that
// equals null and converts to a null string; assigned, it adds itself to its parent. DontEscape (the
// game's addition) writes the value as raw JSON.
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public class JSONNode
    {
        public bool DontEscape;

        public virtual JSONNode this[int aIndex]
        {
            get { return null; }
            set { }
        }

        public virtual JSONNode this[string aKey]
        {
            get { return null; }
            set { }
        }

        public virtual string Value
        {
            get { return string.Empty; }
            set { }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual void Add(string aKey, JSONNode aItem)
        {
        }

        public virtual void Add(JSONNode aItem)
        {
            Add(string.Empty, aItem);
        }

        public virtual int AsInt
        {
            get
            {
                int result;
                return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual bool AsBool
        {
            get
            {
                bool result;
                return bool.TryParse(Value, out result) ? result : !string.IsNullOrEmpty(Value);
            }
        }

        public static JSONNode Parse(string aJSON)
        {
            return JSON.Parse(aJSON);
        }

        internal static string Escape(string aText)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in aText)
            {
                switch (c)
                {
                    case '\\': result.Append("\\\\"); break;
                    case '\"': result.Append("\\\""); break;
                    case '\n': result.Append("\\n"); break;
                    case '\r': result.Append("\\r"); break;
                    case '\t': result.Append("\\t"); break;
                    case '\b': result.Append("\\b"); break;
                    case '\f': result.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            result.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            result.Append(c);
                        }
                        break;
                }
            }
            return result.ToString();
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null && a is JSONLazyCreator)
            {
                return true;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }
    }
}
