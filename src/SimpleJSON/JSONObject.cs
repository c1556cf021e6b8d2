/*
 * JSON object node for SimpleJSON: string keys map to child nodes in one Dictionary, and every
 * accessor, removal, enumeration and writer here works over that map. Reading a missing key
 * returns a JSONLazyCreator bound to this object and key instead of null, and null values stored
 * through the indexers or Add become JSONNull. Integer indexes address entries by Dictionary
 * enumeration position through LINQ ElementAt, which walks from the start on each call, so
 * positional access is linear in the entry count. Serialize emits a binary form and
 * WriteToStringBuilder emits JSON text, both in the same entry order.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace SimpleJSON
{
    public class JSONObject : JSONNode, IEnumerable
    {
        /// <summary>
        /// The order used by the int indexer, Remove(int), Children and both writers is Dictionary
        /// enumeration order, which Dictionary itself does not guarantee.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, SimpleJSON.JSONNode> m_Dict = new System.Collections.Generic.Dictionary<string, SimpleJSON.JSONNode>();
        /// <summary>
        /// When true, this object and everything nested in it are written compactly even inside an
        /// indented write, because the forced mode is passed down to children.
        /// </summary>
        public bool inline;

        public JSONObject()
        {
        }

        public override SimpleJSON.JSONNodeType Tag
        {
            get
            {
                return SimpleJSON.JSONNodeType.Object;
            }
        }

        public override bool IsObject
        {
            get
            {
                return true;
            }
        }

        public override SimpleJSON.JSONNode this[string aKey]
        {
            get
            {
                if (this.m_Dict.ContainsKey(aKey))
                {
                    return this.m_Dict[aKey];
                }
                // A missing key gives a lazy placeholder rather than null, so chained reads do not
                // throw; this getter does not touch m_Dict.
                return new JSONLazyCreator(this, aKey);
            }
            set
            {
                // Null becomes a JSONNull node so the map never holds a null child that Children
                // or Serialize would trip over.
                if (value == null)
                {
                    value = new JSONNull();
                }
                if (this.m_Dict.ContainsKey(aKey))
                {
                    this.m_Dict[aKey] = value;
                }
                else
                {
                    this.m_Dict.Add(aKey, value);
                }
            }
        }

        public override SimpleJSON.JSONNode this[int aIndex]
        {
            get
            {
                // Any out-of-range index, negative included, returns null instead of throwing;
                // with 3 entries, index 3 gives null.
                if (((aIndex < 0) || (aIndex >= this.m_Dict.Count)))
                {
                    return null;
                }
                return System.Linq.Enumerable.ElementAt<System.Collections.Generic.KeyValuePair<string, SimpleJSON.JSONNode>>(this.m_Dict, aIndex).Value;
            }
            set
            {
                if (value == null)
                {
                    value = new JSONNull();
                }
                // An out-of-range index is silently ignored, so this setter only replaces existing
                // entries and never appends.
                if (((aIndex < 0) || (aIndex >= this.m_Dict.Count)))
                {
                    return;
                }
                // The key at that position is looked up first and the value is written by key, so
                // the entry keeps its key.
                string key = System.Linq.Enumerable.ElementAt<System.Collections.Generic.KeyValuePair<string, SimpleJSON.JSONNode>>(this.m_Dict, aIndex).Key;
                this.m_Dict[key] = value;
            }
        }

        public override int Count
        {
            get
            {
                return this.m_Dict.Count;
            }
        }

        public override void Add(string aKey, SimpleJSON.JSONNode aItem)
        {
            if (aItem == null)
            {
                aItem = new JSONNull();
            }
            // A null or empty key gets a fresh Guid string as its key, so each keyless Add creates
            // a new entry; an existing non-empty key is overwritten, not duplicated.
            if (!string.IsNullOrEmpty(aKey))
            {
                if (this.m_Dict.ContainsKey(aKey))
                {
                    this.m_Dict[aKey] = aItem;
                }
                else
                {
                    this.m_Dict.Add(aKey, aItem);
                }
            }
            else
            {
                this.m_Dict.Add(System.Guid.NewGuid().ToString(), aItem);
            }
        }
        
        /// <summary>
        /// A missing key returns null; otherwise the removed child is returned.
        /// </summary>
        public override SimpleJSON.JSONNode Remove(string aKey)
        {
            if (!this.m_Dict.ContainsKey(aKey))
            {
                return null;
            }
            SimpleJSON.JSONNode removed = this.m_Dict[aKey];
            this.m_Dict.Remove(aKey);
            return removed;
        }

        public override SimpleJSON.JSONNode Remove(int aIndex)
        {
            if (((aIndex < 0) || (aIndex >= this.m_Dict.Count)))
            {
                return null;
            }
            System.Collections.Generic.KeyValuePair<string, SimpleJSON.JSONNode> entry = System.Linq.Enumerable.ElementAt<System.Collections.Generic.KeyValuePair<string, SimpleJSON.JSONNode>>(this.m_Dict, aIndex);
            this.m_Dict.Remove(entry.Key);
            return entry.Value;
        }

        public override SimpleJSON.JSONNode Remove(SimpleJSON.JSONNode aNode)
        {
            // Finds the first entry whose value matches aNode under JSONNode's == operator; if one
            // node sits under several keys, only the first is removed.
            try
            {
                System.Collections.Generic.KeyValuePair<string, SimpleJSON.JSONNode> entry =
                    System.Linq.Enumerable.First<System.Collections.Generic.KeyValuePair<string, SimpleJSON.JSONNode>>(
                    System.Linq.Enumerable.Where<System.Collections.Generic.KeyValuePair<string, SimpleJSON.JSONNode>>(this.m_Dict,
                    k => k.Value == aNode));
                this.m_Dict.Remove(entry.Key);
                return aNode;
            }
            catch 
            {
                // Reached when First finds no match, since it throws on an empty sequence; the
                // failure becomes a null return.
                return null;
            }
        }

        public override System.Collections.Generic.IEnumerable<JSONNode> Children
        {
            get
            {
                foreach (System.Collections.Generic.KeyValuePair<string, JSONNode> N in m_Dict)
                    yield return N.Value;
            }
        }

        /// <summary>
        /// Yields KeyValuePair entries carrying key and node, unlike Children, which yields only
        /// the values.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            foreach (System.Collections.Generic.KeyValuePair<string, JSONNode> N in m_Dict)
                yield return N;
        }

        /// <summary>
        /// Binary layout: the Object tag byte, the entry count as an Int32, then for each entry its
        /// length-prefixed key string followed by the child's own serialization, recursively.
        /// </summary>
        public override void Serialize(System.IO.BinaryWriter aWriter)
        {
            aWriter.Write((byte)SimpleJSON.JSONNodeType.Object);
            aWriter.Write(this.m_Dict.Count);
            foreach (string key in this.m_Dict.Keys)
            {
                aWriter.Write(key);
                this.m_Dict[key].Serialize(aWriter);
            }
        }

        internal override void WriteToStringBuilder(System.Text.StringBuilder aSB, int aIndent, int aIndentInc, SimpleJSON.JSONTextMode aMode)
        {
            aSB.Append('{');
            // first suppresses the comma before the opening entry, so three entries get two
            // commas.
            bool first = true;
            if (this.inline)
            {
                aMode = SimpleJSON.JSONTextMode.Compact;
            }
            foreach (System.Collections.Generic.KeyValuePair<string, SimpleJSON.JSONNode> entry in this.m_Dict)
            {
                if (!first)
                {
                    aSB.Append(',');
                }
                first = false;
                // In Indent mode each entry starts on a new line indented aIndent + aIndentInc
                // spaces; at aIndent 0 with aIndentInc 2, keys sit 2 spaces in and their nested
                // members 4.
                if (aMode == SimpleJSON.JSONTextMode.Indent)
                {
                    aSB.AppendLine();
                }
                if (aMode == SimpleJSON.JSONTextMode.Indent)
                {
                    aSB.Append(' ', (aIndent + aIndentInc));
                }
                aSB.Append('"').Append(SimpleJSON.JSONNode.Escape(entry.Key)).Append('"');
                // Only Compact mode drops the spaces around the colon; any other mode writes " :
                // ".
                if (aMode == SimpleJSON.JSONTextMode.Compact)
                {
                    aSB.Append(':');
                }
                else
                {
                    aSB.Append(" : ");
                }
                entry.Value.WriteToStringBuilder(aSB, aIndent + aIndentInc, aIndentInc, aMode);
            }
            // The closing brace goes on its own line at the parent's indent; an empty object in
            // Indent mode still gets that break, giving "{", a newline, then "}".
            if (aMode == SimpleJSON.JSONTextMode.Indent)
            {
                aSB.AppendLine().Append(' ', aIndent);
            }
            aSB.Append('}');
        }
    }
    

}
