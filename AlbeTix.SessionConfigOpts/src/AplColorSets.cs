/*
 * Keeps the list of named color sets and the index of the current one, and moves them to and from
 * an XML settings tree under an AplColorSets element. Loading goes through GetAplColorSets, which
 * refreshes the built-in default set at position 0 and merges missing default specs into every
 * set. GetCurrentAplColorSet repeats that merge for the selected set before returning it. Setters
 * raise PropertyChanged for bound views.
 */
using BrideTo.Data;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using static AlbeTix.SessionConfigOpts.AplColorSpec;
using AlbeTix.XMLTools;

namespace AlbeTix.SessionConfigOpts
{
    public class AplColorSets : INotifyPropertyChanged
    {
        /// <summary>
        /// Zero-based position into ColorSetColl that nothing here range-checks. It must stay
        /// within 0..Count-1 for GetCurrentAplColorSet to succeed.
        /// </summary>
        int _ColorSetCurrentIndex;

        ObservableCollection<AplColorSet> _ColorSetColl = new ObservableCollection<AplColorSet>();

        public AplColorSets()
        { }

        /// <summary>
        /// Uses the saved AplColorSets child when present and the passed-in object otherwise.
        /// Either way the default set is refreshed and every set is merged with defaults, in place.
        /// A missing child together with a null argument throws NullReferenceException.
        /// </summary>
        public static AplColorSets GetAplColorSets(XElement xEltMain, AplColorSets aplColorSets)
        {
            AplColorSets xColorSets;

            XElement xEltColorSets = xEltMain.Element("AplColorSets");

            if (xEltColorSets == null)
            {
                xColorSets = aplColorSets;
            }
            else
            {
                xColorSets = DeSerializeFromXML (xEltColorSets.ToString());
            }

            xColorSets = UpdateDefaultAplColorSet(xColorSets);

            for (int I = 0; I < xColorSets.ColorSetColl.Count; I++)
            {
                xColorSets.ColorSetColl[I] = AplColorSet.UpdateAplColorSet(xColorSets.ColorSetColl[I]);
            }

            return xColorSets;
        } // GetAplColorSets()

        /// <summary>
        /// Appends the serialized sets as a new child, so calling this twice on one root yields two
        /// AplColorSets elements. Element in GetAplColorSets reads only the first of them.
        /// </summary>
        public static XElement SetAplColorSets(XElement xEltRoot, AplColorSets arg)
        {
            XElement xColorSets = XElement.Parse(SerializeToXML(arg), LoadOptions.PreserveWhitespace);

            xEltRoot.Add(xColorSets);

            return xEltRoot;
        } // SetAplColorSets(XElement xEltRoot, AplColorSets arg)

        /// <summary>
        /// Merges defaults into the current set and stores it back at the same index.
        /// UpdateAplColorSet already rebuilds the lookup, so the next line builds it a second time.
        /// </summary>
        public static AplColorSet GetCurrentAplColorSet(AplColorSets APLColorSets)
        {
            APLColorSets.ColorSetColl[APLColorSets.ColorSetCurrentIndex] = AplColorSet.UpdateAplColorSet(APLColorSets.ColorSetColl[APLColorSets.ColorSetCurrentIndex]);
            APLColorSets.ColorSetColl[APLColorSets.ColorSetCurrentIndex].CreateAplColorSpecArrayInSynTypeOrder();

            return APLColorSets.ColorSetColl[APLColorSets.ColorSetCurrentIndex];
        }

        public int ColorSetCurrentIndex
        {
            get
            { return _ColorSetCurrentIndex; }
            set
            {
                _ColorSetCurrentIndex = value;
                OnPropertyChanged("ColorSetCurrentIndex");
            }
        }

        public ObservableCollection<AplColorSet> ColorSetColl
        {
            get
            { return _ColorSetColl; }
            set
            {
                _ColorSetColl = value;
                OnPropertyChanged("ColorSetColl");
            }
        }

        /// <summary>
        /// Finds the set named APL64 Default, comparing trimmed names, and creates it if absent. It
        /// then always turns the four area flags on and replaces its specs with fresh defaults,
        /// discarding any edits to that set; MatchHiliteInFunctions keeps its stored value.
        /// </summary>
        public static AplColorSets UpdateDefaultAplColorSet(AplColorSets aplColorSets)
        {
            AplColorSet aplColorSetDefault = aplColorSets.ColorSetColl.FirstOrDefault(elt => elt.ColorSetName == "APL64 Default");

            if (aplColorSetDefault == null)
            {
                // this is a new one
                aplColorSetDefault = new AplColorSet { ColorSetName = "APL64 Default" };
                aplColorSets.ColorSetColl.Insert(0, aplColorSetDefault);
            }

            aplColorSetDefault.ColorInCommandLine = true;
            aplColorSetDefault.ColorInFunctions = true;
            aplColorSetDefault.ColorInSession = true;
            aplColorSetDefault.ColorInVariables = true;
            aplColorSetDefault.ColorSpecColl = AplColorSet.GetDefaultColorSpecColl();

            // Remove then Insert moves the default set to index 0, for example [A, APL64 Default,
            // B] becomes [APL64 Default, A, B]. A newly created set is removed and reinserted at
            // 0.
            aplColorSets.ColorSetColl.Remove(aplColorSetDefault);
            aplColorSets.ColorSetColl.Insert(0, aplColorSetDefault);

            return aplColorSets;
        }

        public static string SerializeToXML(AplColorSets asco)
        {
            return Tools.SerializeToXML(asco);

        } //SerializeToXML(AplColorSets asco)

        public static AplColorSets DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<AplColorSets>(s);

        } //DeSerializeFromXML(string s)

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
