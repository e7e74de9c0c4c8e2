/*
 * Holds a single IsCpc flag, false by default, and turns it into XML text and back using the
 * shared Tools serializer.
 */
using AlbeTix.XMLTools;

namespace BrideTo.Data
{
    public class CpcInfo
    {
        public bool IsCpc { get; set; } = false;

        public CpcInfo() { }

        public static string SerializeToXML(CpcInfo aso)
        {
            return Tools.SerializeToXML<CpcInfo>(aso);
        }
        public static CpcInfo DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<CpcInfo>(s);
        }
    }
}
