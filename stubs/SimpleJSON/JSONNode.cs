// Stands in for SimpleJSON's node classes (JSONNode, JSONObject, JSONArray, JSONString, JSONNumber, JSONBool, JSONNull).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public enum JSONNodeType { Array = 1, Object = 2, String = 3, Number = 4, NullValue = 5, Boolean = 6, None = 7 }

    /// <summary>
    /// A parsed JSON value. Reading a key or index that is not there gives a node that compares equal
    /// to null, whose Value is "" and whose As* values are the defaults.
    /// </summary>
    public abstract class JSONNode
    {
        public abstract JSONNodeType Tag { get; }

        public bool IsNumber => Tag == JSONNodeType.Number;
        public bool IsNull => Tag == JSONNodeType.NullValue;

        /// <summary>
        /// A node that is not an object or array gives a fresh missing node for any key or index
        /// here, while SimpleJSON's base indexers give a real null, so reading Value or AsInt on
        /// that result throws there but not here.
        /// </summary>
        public virtual JSONNode this[int index]
        {
            get { return new JSONLazyCreator(); }
            set { }
        }

        public virtual JSONNode this[string key]
        {
            get { return new JSONLazyCreator(); }
            set { }
        }

        public virtual string Value
        {
            get { return ""; }
            set { }
        }

        public virtual int Count => 0;

        public virtual IEnumerable<JSONNode> Children
        {
            get { yield break; }
        }

        public virtual IEnumerable<string> Keys
        {
            get { yield break; }
        }

        public virtual bool HasKey(string key) => false;

        public virtual void Add(string key, JSONNode item) { }

        public void Add(JSONNode item) => Add(null, item);

        public virtual JSONNode Remove(string key) => null;

        public virtual JSONNode Remove(int index) => null;

        public virtual IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            yield break;
        }

        public virtual double AsDouble
        {
            get
            {
                double v;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
            }
            set { Value = value.ToString("R", CultureInfo.InvariantCulture); }
        }

        public virtual int AsInt
        {
            get { return (int)AsDouble; }
            set { AsDouble = value; }
        }

        public virtual long AsLong
        {
            get
            {
                long v;
                return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (long)AsDouble;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual float AsFloat
        {
            get { return (float)AsDouble; }
            set { AsDouble = value; }
        }

        public virtual bool AsBool
        {
            get
            {
                bool v;
                return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value);
            }
            set { Value = value ? "true" : "false"; }
        }

        public JSONObject AsObject => this as JSONObject;

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            WriteTo(sb);
            return sb.ToString();
        }

        internal abstract void WriteTo(StringBuilder sb);

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        // A missing node and a JSON null both equal null, so callers can test "node != null".
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b))
                return true;
            bool aIsNull = ReferenceEquals(a, null) || a is JSONNull || a is JSONLazyCreator;
            bool bIsNull = b == null || b is JSONNull || b is JSONLazyCreator;
            if (aIsNull && bIsNull)
                return true;
            return !aIsNull && a.Equals(b);
        }

        public static bool operator !=(JSONNode a, object b) => !(a == b);

        public override bool Equals(object obj) => ReferenceEquals(this, obj);

        public override int GetHashCode() => base.GetHashCode();
    }

    public class JSONObject : JSONNode
    {
        private readonly List<KeyValuePair<string, JSONNode>> m_Items = new List<KeyValuePair<string, JSONNode>>();

        public override JSONNodeType Tag => JSONNodeType.Object;

        private int IndexOf(string key)
        {
            for (int i = 0; i < m_Items.Count; i++)
                if (m_Items[i].Key == key)
                    return i;
            return -1;
        }

        public override JSONNode this[string key]
        {
            get
            {
                int i = IndexOf(key);
                return i >= 0 ? m_Items[i].Value : new JSONLazyCreator();
            }
            set { Add(key, value); }
        }

        public override JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= m_Items.Count)
                    return new JSONLazyCreator();
                return m_Items[index].Value;
            }
            set
            {
                if (index >= 0 && index < m_Items.Count)
                    m_Items[index] = new KeyValuePair<string, JSONNode>(m_Items[index].Key, value ?? new JSONNull());
            }
        }

        public override int Count => m_Items.Count;

        public override void Add(string key, JSONNode item)
        {
            if (item == null)
                item = new JSONNull();
            if (key == null)
                key = Guid.NewGuid().ToString();
            int i = IndexOf(key);
            if (i >= 0)
                m_Items[i] = new KeyValuePair<string, JSONNode>(key, item);
            else
                m_Items.Add(new KeyValuePair<string, JSONNode>(key, item));
        }

        public override bool HasKey(string key) => IndexOf(key) >= 0;

        public override JSONNode Remove(string key)
        {
            int i = IndexOf(key);
            if (i < 0)
                return null;
            JSONNode node = m_Items[i].Value;
            m_Items.RemoveAt(i);
            return node;
        }

        public override JSONNode Remove(int index)
        {
            if (index < 0 || index >= m_Items.Count)
                return null;
            JSONNode node = m_Items[index].Value;
            m_Items.RemoveAt(index);
            return node;
        }

        public override IEnumerable<JSONNode> Children
        {
            get
            {
                foreach (var kv in m_Items.ToArray())
                    yield return kv.Value;
            }
        }

        public override IEnumerable<string> Keys
        {
            get
            {
                foreach (var kv in m_Items.ToArray())
                    yield return kv.Key;
            }
        }

        public override IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            foreach (var kv in m_Items.ToArray())
                yield return kv;
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < m_Items.Count; i++)
            {
                if (i > 0)
                    sb.Append(',');
                WriteString(sb, m_Items[i].Key);
                sb.Append(':');
                m_Items[i].Value.WriteTo(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNodeType Tag => JSONNodeType.Array;

        public override JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= m_List.Count)
                    return new JSONLazyCreator();
                return m_List[index];
            }
            set
            {
                if (value == null)
                    value = new JSONNull();
                if (index < 0 || index >= m_List.Count)
                    m_List.Add(value);
                else
                    m_List[index] = value;
            }
        }

        public override JSONNode this[string key]
        {
            get { return new JSONLazyCreator(); }
            set { Add(value); }
        }

        public override int Count => m_List.Count;

        public override void Add(string key, JSONNode item)
        {
            m_List.Add(item ?? new JSONNull());
        }

        public override JSONNode Remove(int index)
        {
            if (index < 0 || index >= m_List.Count)
                return null;
            JSONNode node = m_List[index];
            m_List.RemoveAt(index);
            return node;
        }

        public override IEnumerable<JSONNode> Children
        {
            get
            {
                foreach (JSONNode n in m_List.ToArray())
                    yield return n;
            }
        }

        public override IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            foreach (JSONNode n in m_List.ToArray())
                yield return new KeyValuePair<string, JSONNode>(string.Empty, n);
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0)
                    sb.Append(',');
                m_List[i].WriteTo(sb);
            }
            sb.Append(']');
        }
    }

    public class JSONString : JSONNode
    {
        private string m_Data;

        public JSONString(string data)
        {
            m_Data = data;
        }

        public override JSONNodeType Tag => JSONNodeType.String;

        public override string Value
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        internal override void WriteTo(StringBuilder sb) => WriteString(sb, m_Data);
    }

    public class JSONNumber : JSONNode
    {
        private double m_Data;

        public JSONNumber(double data)
        {
            m_Data = data;
        }

        public override JSONNodeType Tag => JSONNodeType.Number;

        public override string Value
        {
            get { return m_Data.ToString("R", CultureInfo.InvariantCulture); }
            set
            {
                double v;
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                    m_Data = v;
            }
        }

        public override double AsDouble
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        public override long AsLong
        {
            get { return (long)m_Data; }
            set { m_Data = value; }
        }

        internal override void WriteTo(StringBuilder sb) => sb.Append(Value);
    }

    public class JSONBool : JSONNode
    {
        private bool m_Data;

        public JSONBool(bool data)
        {
            m_Data = data;
        }

        public override JSONNodeType Tag => JSONNodeType.Boolean;

        public override string Value
        {
            get { return m_Data ? "true" : "false"; }
            set
            {
                bool v;
                if (bool.TryParse(value, out v))
                    m_Data = v;
            }
        }

        public override bool AsBool
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        internal override void WriteTo(StringBuilder sb) => sb.Append(Value);
    }

    public class JSONNull : JSONNode
    {
        public override JSONNodeType Tag => JSONNodeType.NullValue;

        public override string Value
        {
            get { return "null"; }
            set { }
        }

        public override bool AsBool
        {
            get { return false; }
            set { }
        }

        internal override void WriteTo(StringBuilder sb) => sb.Append("null");
    }

    /// <summary>What reading a missing key or index gives: equal to null, empty Value, and missing children.</summary>
    public class JSONLazyCreator : JSONNode
    {
        /// <summary>
        /// Nothing links this node back to the object or array it was read from, so assigning a
        /// value, key or index through it is dropped here, while SimpleJSON's lazy creator keeps
        /// its parent and key and, on such an assignment, creates the missing object or array and
        /// inserts it there.
        /// </summary>
        public override JSONNodeType Tag => JSONNodeType.None;

        public override bool AsBool
        {
            get { return false; }
            set { }
        }

        internal override void WriteTo(StringBuilder sb) => sb.Append("null");
    }
}
