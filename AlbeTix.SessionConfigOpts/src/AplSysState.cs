/*
 * Reads and writes the system-state settings as an AplSysState child element of a larger XML
 * settings tree, using the shared XML serializer helpers. It also supplies the per-user folder
 * under the roaming application-data folder.
 */
using System;
using System.IO;
using AlbeTix.Common;
using AlbeTix.Common.Session;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Windows;
using AlbeTix.XMLTools;




namespace AlbeTix.SessionConfigOpts
{
    [RegisterAs(Lifespan.AlwaysNew)]
    public class AplSysState : PortableAplSysState
    {
        /// <summary>
        /// Built from the roaming AppData folder plus the company and product names that Windows
        /// Forms reads from the running application's assembly attributes.
        /// </summary>
        public override string UserPath => Path.Combine(Environment.GetFolderPath(
        Environment.SpecialFolder.ApplicationData), System.Windows.Forms.Application.CompanyName, System.Windows.Forms.Application.ProductName);



        public AplSysState()
        {
        }


        public static AplSysState GetAplSysState(XElement xEltMain, AplSysState aplSysState)

        {
            AplSysState result;
            XElement xEltResult = xEltMain.Element("AplSysState");
            if (xEltResult == null)
            {
                result = aplSysState;
            }
            else
            {
                result = AplSysState.DeSerializeFromXML(xEltResult.ToString());
            }

            // UserNo is set to 1 whichever branch ran, so any stored value is overwritten. When
            // the element is missing, the caller's fallback object itself is changed.
            result.UserNo = 1;

            return result;


        }
        public static XElement SetAplSysState(XElement xEltRoot, AplSysState arg)
        {
            XElement xAplSysState = XElement.Parse(SerializeToXML(arg), LoadOptions.PreserveWhitespace);
            xEltRoot.Add(xAplSysState);
            return xEltRoot;
        }


        public static string SerializeToXML(AplSysState aso)
        {
            return XMLTools.Tools.SerializeToXML(aso);
        }
        public static AplSysState DeSerializeFromXML(string s)
        {
            return XMLTools.Tools.DeSerializeFromXML<AplSysState>(s);
        }



    }
}
