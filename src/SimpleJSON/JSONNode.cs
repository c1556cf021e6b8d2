/*
 * Defines the JSON node model. JSONNode gives every container operation a leaf default, so a node
 * that does not override them gives null, zero or an empty sequence from its indexers, Count,
 * Remove and Children, and ignores sets and adds. JSONNull writes the literal null.
 * JSONLazyCreator is a JSONNull subclass that stands in for a missing key. Text output goes
 * through WriteToStringBuilder, which ToString starts in compact mode, and string content is
 * escaped with Escape. Binary output goes through Serialize. The == and != operators treat every
 * JSONNull, lazy creators included, as equal to null.
 */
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
        /// Escapes a string for use between double quotes in JSON text.
        /// </summary>
        internal static string Escape(string aText)
        {
            // A null string gives an empty result instead of an exception.
            if (aText == null)
            {
                return string.Empty;
            }
            // The extra 8 characters only set the first buffer size, and the buffer grows as
            // escapes are appended.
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
            return aObj is null || aObj is JSONNull;
        }

        public static bool operator ==(SimpleJSON.JSONNode a, object b)
        {
            // This catches both sides being the same reference, including null against null,
            // before the null-like tests run.
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            bool aNull = IsNullLike(a);
            bool bNull = IsNullLike(b);
            // If either side is null-like, they are equal only when both are. A JSONNull equals
            // null and any other JSONNull or JSONLazyCreator, but a node that is not null-like
            // never equals null.
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            // Neither side is null-like here, so this is reference equality through Equals. A node
            // compared with a string or a number is therefore never equal to it.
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
        public override SimpleJSON.JSONNodeType Tag
        {
            get
            {
                return SimpleJSON.JSONNodeType.NullValue;
            }
        }

        public override void Serialize(System.IO.BinaryWriter aWriter)
        {
            // Only the tag byte is written, since a null has no content. JSONLazyCreator inherits
            // this, so it is written as NullValue even though its Tag is None.
            aWriter.Write((byte)SimpleJSON.JSONNodeType.NullValue);
        }

        internal override void WriteToStringBuilder(System.Text.StringBuilder aSB, int aIndent, int aIndentInc, SimpleJSON.JSONTextMode aMode)
        {
            aSB.Append("null");
        }
    }

    /// <summary>
    /// Placeholder returned for a missing key. It reads, and is written, as null.
    /// </summary>
    public class JSONLazyCreator : JSONNull
    {
        private SimpleJSON.JSONNode m_Node;
        private string m_Key;

        public JSONLazyCreator(SimpleJSON.JSONNode aNode, string aKey)
        {
            this.m_Node = aNode;
            this.m_Key = aKey;
        }

        public override SimpleJSON.JSONNodeType Tag
        {
            get
            {
                // None marks the placeholder, so Tag tells a missing key apart from an explicit
                // null, even though both compare equal to null.
                return SimpleJSON.JSONNodeType.None;
            }
        }
    }
}
