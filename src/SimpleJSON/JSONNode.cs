// The missing SimpleJSON base (JSONNode, JSONNull, JSONLazyCreator, enums), written for this project from what JSONObject.cs needs.
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace SimpleJSON
{
    public enum JSONNodeType
    {
        None = 0,
        Object = 1,
        NullValue = 2,
    }

    public enum JSONTextMode
    {
        Compact,
        Indent,
    }

    public abstract class JSONNode
    {
        public abstract SimpleJSON.JSONNodeType Tag { get; }

        public virtual bool IsObject
        {
            get
            {
                return false;
            }
        }

        // The base is a leaf: lookups find nothing, sets and adds are ignored, removes return null.
        public virtual SimpleJSON.JSONNode this[string aKey]
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public virtual SimpleJSON.JSONNode this[int aIndex]
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public virtual int Count
        {
            get
            {
                return 0;
            }
        }

        public virtual void Add(string aKey, SimpleJSON.JSONNode aItem)
        {
        }

        public virtual SimpleJSON.JSONNode Remove(string aKey)
        {
            return null;
        }

        public virtual SimpleJSON.JSONNode Remove(int aIndex)
        {
            return null;
        }

        public virtual SimpleJSON.JSONNode Remove(SimpleJSON.JSONNode aNode)
        {
            return null;
        }

        public virtual System.Collections.Generic.IEnumerable<JSONNode> Children
        {
            get
            {
                yield break;
            }
        }

        /// <summary>
        /// Binary output: a tag byte (JSONNodeType) followed by the node's own content.
        /// </summary>
        public abstract void Serialize(System.IO.BinaryWriter aWriter);

        internal abstract void WriteToStringBuilder(System.Text.StringBuilder aSB, int aIndent, int aIndentInc, SimpleJSON.JSONTextMode aMode);

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            this.WriteToStringBuilder(sb, 0, 0, SimpleJSON.JSONTextMode.Compact);
            return sb.ToString();
        }

        /// <summary>
        /// Indented text; aIndent is the number of spaces added per nesting level.
        /// </summary>
        public virtual string ToString(int aIndent)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            this.WriteToStringBuilder(sb, 0, aIndent, SimpleJSON.JSONTextMode.Indent);
            return sb.ToString();
        }

        /// <summary>
        /// Escapes a string for use between double quotes in JSON text.
        /// </summary>
        internal static string Escape(string aText)
        {
            if (aText == null)
            {
                return string.Empty;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder(aText.Length + 8);
            foreach (char c in aText)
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
                        {
                            sb.Append("\\u").Append(((int)c).ToString("X4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        // null, JSONNull and JSONLazyCreator all count as "null" for == and !=; any other pair
        // is compared by reference.
        private static bool IsNullLike(object aObj)
        {
            return aObj is null || aObj is JSONNull || aObj is JSONLazyCreator;
        }

        public static bool operator ==(SimpleJSON.JSONNode a, object b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            bool aNull = IsNullLike(a);
            bool bNull = IsNullLike(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return a.Equals(b);
        }

        public static bool operator !=(SimpleJSON.JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return object.ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class JSONNull : JSONNode
    {
        public JSONNull()
        {
        }

        public override SimpleJSON.JSONNodeType Tag
        {
            get
            {
                return SimpleJSON.JSONNodeType.NullValue;
            }
        }

        public override void Serialize(System.IO.BinaryWriter aWriter)
        {
            aWriter.Write((byte)SimpleJSON.JSONNodeType.NullValue);
        }

        internal override void WriteToStringBuilder(System.Text.StringBuilder aSB, int aIndent, int aIndentInc, SimpleJSON.JSONTextMode aMode)
        {
            aSB.Append("null");
        }
    }

    /// <summary>
    /// Placeholder returned for a missing key. It reads as null; assigning through it (a key set or
    /// Add) creates a JSONObject and stores it under m_Key in m_Node, which may itself be a
    /// JSONLazyCreator, so a["x"]["y"] = v builds the whole chain.
    /// </summary>
    public class JSONLazyCreator : JSONNode
    {
        private SimpleJSON.JSONNode m_Node;
        private string m_Key;
        private SimpleJSON.JSONObject m_Created;

        public JSONLazyCreator(SimpleJSON.JSONNode aNode, string aKey)
        {
            this.m_Node = aNode;
            this.m_Key = aKey;
        }

        public override SimpleJSON.JSONNodeType Tag
        {
            get
            {
                return SimpleJSON.JSONNodeType.None;
            }
        }

        private SimpleJSON.JSONObject Attach()
        {
            if (this.m_Created == null)
            {
                this.m_Created = new SimpleJSON.JSONObject();
                this.m_Node[this.m_Key] = this.m_Created;
            }
            return this.m_Created;
        }

        public override SimpleJSON.JSONNode this[string aKey]
        {
            get
            {
                if (this.m_Created != null)
                {
                    return this.m_Created[aKey];
                }
                return new JSONLazyCreator(this, aKey);
            }
            set
            {
                this.Attach()[aKey] = value;
            }
        }

        public override void Add(string aKey, SimpleJSON.JSONNode aItem)
        {
            this.Attach().Add(aKey, aItem);
        }

        // JSONObject stores JSONNull in place of anything == null, so this is written as null if
        // it is ever serialized directly.
        public override void Serialize(System.IO.BinaryWriter aWriter)
        {
            aWriter.Write((byte)SimpleJSON.JSONNodeType.NullValue);
        }

        internal override void WriteToStringBuilder(System.Text.StringBuilder aSB, int aIndent, int aIndentInc, SimpleJSON.JSONTextMode aMode)
        {
            aSB.Append("null");
        }
    }
}
