using System;
using System.Collections.Generic;
using System.Linq;

namespace BrideTo.Core
{
    /// <summary>
    /// A collection of source code syntax nodes,
    /// </summary>
    public class SynNodes : List<SynNode>
    {
        /// <summary>
        /// Fields are public and skipped by the XML serialiser.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool NeedRecolor = false;
        [System.Xml.Serialization.XmlIgnore]
        public bool RecolorAll = false;

        public SynNodes() { }
        public SynNodes(List<SynNode> nodes)
        {
            AddRange(nodes);
        }
        public List<SynNode> Nodes
        {
            get => this;
            // Setting Nodes appends rather than replaces, which is how the XML deserialiser fills
            // the list.
            set => AddRange(value);
        }

        /// <summary>
        /// Add a node to the list.
        /// </summary>
        /// <remarks>
        /// This method maintains the invariant that every character
        /// in the source text is accounted for by a node in the list,
        /// even if it is an "unclassified" character such as white space or a comment,
        /// when it is otherwise not the start of a class of node.
        /// </remarks> 
        public void Add(Data.SynType type, Data.Chars chars, int start, int end, string? error = null)
        {
            // Gaps between the previous node's end and start are filled with an unclassified node
            // so nodes always cover the text without holes.
            int prevEnd = (Nodes.Count > 0) ? Nodes.Last().End : 0;
            if (start > prevEnd)
            {   // advance to add a node for the region of the source
                // that lies between our last node and the given start
                Nodes.Add(new SynNode(Data.SynType.UNCLASSIFIED,chars,prevEnd,start));
            }
            Nodes.Add(new SynNode(type, chars, start, end, error));
        }
        public string Format()
        {
            return SynNode.FmtNodes(this);
        }
        public string Format(out string[] formattedNodes)
        {
            formattedNodes = new string[Count];
            return SynNode.FmtNodes(this, formattedNodes);
        }

        private const string DefClassPrefix = "aplSyn";
        /// <summary>
        /// Formats the Nodes as html elements with a span per node with a class name derived
        /// from the kind of node, and an option text prefix to the class name as given by
        /// the argument <paramref name="classPrefix"/>; nodes with an
        /// error get an additional class suffix of "Error".
        /// </summary>
        /// <remarks>
        /// Note that this method does <b>not</b> generate the HTML header.
        /// </remarks>
        public List<string> FormatHTML(bool showEmptyErrors = false, string elementType = "span", string classPrefix = DefClassPrefix, string? brElement = "<br/>")
        {
            List<string> htmlNodes = new();
            foreach (var node in Nodes)
            {
                Data.SynType type = node.Type;
                System.Text.StringBuilder sb;
                switch (type)
                {
                    case Data.SynType.NEWLINE:
                        // A null brElement outputs an empty string for each newline.
                        htmlNodes.Add(brElement ?? "");
                        break;

                    case Data.SynType.UNCLASSIFIED:
                        sb = new();
                        // Each unclassified character becomes one non-breaking space so gaps keep
                        // their width.
                        for (int n = 0; n < node.Length; ++n) sb.Append("&nbsp;");
                        htmlNodes.Add($"<{elementType} class='{classPrefix}{type}'>{sb}</{elementType}>");
                        break;

                    default:
                        string elemClass = classPrefix + type.ToString();
                        string encoded = System.Web.HttpUtility.HtmlEncode(node.Text);
                        string title = string.Empty;
                        // Empty nodes are skipped, except empty error nodes when showEmptyErrors
                        // is set.
                        if (encoded.Length == 0)
                        {
                            if (type == Data.SynType.ERROR)
                            {
                                if (showEmptyErrors) encoded = "&nbsp;";
                                else break;
                            }
                            else break;
                        }
                        if (node.Error is not null)
                        {
                            // Error nodes already carry the error class by type, so the suffix is
                            // added only to other types.
                            if (type != Data.SynType.ERROR) elemClass += " " + classPrefix + "Error";
                            title = " title='" + System.Web.HttpUtility.HtmlEncode(node.Error) + "'";
                        }
                        htmlNodes.Add($"<{elementType}{title} class='{elemClass}'>{encoded}</{elementType}>");
                        break;
                }
            }
            return htmlNodes;
        }

        /// <summary>
        /// Returns a new set of Nodes where the given type is assigned to the characters in the window
        /// formed by the given <paramref name="offset"/> and <paramref name="length"/>.
        /// </summary>
        /// <param name="offsetRelativeToFirstNode">if true, <paramref name="offset"/> is meant to be relative to the beginning of the first node</param>
        public SynNodes Recolor(Data.SynType type, int offset, int length, bool offsetRelativeToFirstNode = true)
            => new(Recolor(Nodes,type,offset,length,offsetRelativeToFirstNode));

        /// <summary>
        /// Returns a new list of Nodes where the given type is assigned to the characters in the window
        /// formed by the given <paramref name="offset"/> and <paramref name="length"/>.
        /// </summary>
        /// <param name="offsetRelativeToFirstNode">if true, <paramref name="offset"/> is meant to be relative to the beginning of the first node</param>
        public static List<SynNode> Recolor(List<SynNode> nodes, Data.SynType type, int offset, int length, bool offsetRelativeToFirstNode = true)
        {
            // Converts an absolute offset to one relative to the first node.
            if (!offsetRelativeToFirstNode)
            {
                if (nodes.Count > 0) offset -= nodes[0].Position;
            }
            int end = offset + length;
            // pos counts lengths from the first node, so nodes are assumed contiguous.
            int pos = 0;
            List<SynNode> replacement = new();
            foreach (var node in nodes)
            {
                int nodeEnd = pos + node.Length;
                // Newline nodes are never recoloured, even inside the window.
                if (!(nodeEnd > offset && pos < end) || node.Type == Data.SynType.NEWLINE)
                {   // either not recoloring this node, or it's a newline (which shouldn't be recolored)
                    replacement.Add(node);
                    pos = nodeEnd;
                    continue;
                }
                int n = pos;
                if (n < offset)
                {   // before the recolor window, keep the original type
                    replacement.Add(new SynNode(node, 0, offset-n, true));
                    n = offset;
                }
                // A node that straddles the window end splits into the recoloured part and a tail
                // keeping its type and error.
                if (nodeEnd > end)
                {   // after the recolor window, keep the original type
                    int length2 = end-n;
                    // n becomes relative to the node. Example: node at pos 10 of length 8, window
                    // 12 to 15: prefix 2, recoloured 3 at offset 2, tail 3 at offset 5.
                    n -= pos;
                    // Recoloured parts drop the original flags and error.
                    replacement.Add(new SynNode(node,n,length2,false){Type=type});
                    replacement.Add(new SynNode(node,n+length2,nodeEnd-end,true));
                }
                else
                {
                    replacement.Add(new SynNode(node, n-pos, nodeEnd-n, false){Type=type});
                }
                pos = nodeEnd;
            }
            return new SynNodes(replacement);
        }
    }
}
