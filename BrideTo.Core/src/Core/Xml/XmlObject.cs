using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using BrideTo.Data;

namespace BrideTo.Core.Xml
{
    // For xml format/merge/divide/const
    public class XmlItem
    {
        /// <summary>
        /// Holds the LINQ to XML object whose kind is given by XmlContentType.
        /// </summary>
        public object  XmlContent { get; set; }

        public enum XmlContentTypes // Node XNode
        {
            xDoc = 0,   // Document
            xElt = 1,   // Element
            xAtt = 2,   // Attribute
            xDecl = 3,  // Declaration,
            xComm = 4,  // Comment
            xNs = 5,    // Namespace
            xCData = 6, // CData

        }

        public XmlContentTypes XmlContentType { get; set; }

    }

    public class XmlObject
    {
        // A dictionary that keeps track of live XmlItems
        public Dictionary<string, XmlItem> XmlItemDict = new Dictionary<string, XmlItem>();

        public XmlObject()
        {
        }

        // A method to add an Item to the dictionary, if its name is not present yet
        public bool XmlItemDictAddItem(string itemName, XmlItem xmlItem)
        {
            // Adding never overwrites; false means the name is already taken and the stored item
            // is unchanged.
            if (XmlItemDict.ContainsKey(itemName)) return false;

            XmlItemDict.Add(itemName, xmlItem);
            return true;
        }

        // A method to Replace an Item in the dictionary, or to add it if its name is not present yet
        public bool XmlItemDictReplaceItem(string itemName, XmlItem xmlItem)
        {
            // Always succeeds, so the result carries no information.
            if (!XmlItemDict.ContainsKey(itemName)) XmlItemDict.Add(itemName, xmlItem);
            else XmlItemDict[itemName] = xmlItem;
            return true;
        }


        /// <summary>
        /// Serializes the given XDocument instance to textual representation.
        /// </summary>
        /// <param name="xDoc">The XDocument instance to serialize.</param>
        public string XDocToString(XDocument xDoc)
        {
            StringBuilder output = new StringBuilder();
            using (TextWriter writer = new StringWriter(output))
            {
                // Save writes an XML declaration first.
                xDoc.Save(writer); // Note that you will lose any non-standard indenting you have done.
                return output.ToString().ReplaceLineEndings("\r\n");
            }
        }

        public string XEltToString (XElement xElt)
        {
            StringBuilder output = new StringBuilder();
            using (TextWriter writer = new StringWriter(output))
            {
                xElt.Save(writer); // Note that you will lose any non-standard indenting you have done.
                return output.ToString().ReplaceLineEndings("\r\n");
            }
        }

 
        internal Aval DictGetKeyAndType(Apl apl, string keyXObj)
        {
            string xol;
            // The key must exist; the indexer throws KeyNotFoundException otherwise.
            switch (apl.xmlObject.XmlItemDict[keyXObj].XmlContentType)
            {
                case XmlItem.XmlContentTypes.xDoc: xol = "XDocument"; break;
                case XmlItem.XmlContentTypes.xElt: xol = "XElement"; break;
                case XmlItem.XmlContentTypes.xAtt: xol = "XAttribute"; break;
                case XmlItem.XmlContentTypes.xDecl: xol = "XDeclaration"; break;
                case XmlItem.XmlContentTypes.xComm: xol = "XComment"; break;
                case XmlItem.XmlContentTypes.xNs: xol = "XNamespace"; break;
                case XmlItem.XmlContentTypes.xCData: xol = "XCData"; break;
                default: throw new ArgumentError("⎕XML: DictObjInfo: Unknown XObject type");

            }
            // The result is a two-element nested vector holding the key and the type name.
            Aval lv = new(DT.Aval, [2]);
            lv.UnPick(0, new Aval(keyXObj));
            lv.UnPick(1, new Aval(xol));
            lv.IpDemote();
            return lv;
        }
    }
}
