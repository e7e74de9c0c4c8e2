/*
 * Splits a flat run of syntax nodes into per-line groups and records where each line starts, as
 * bindable properties with XML round-tripping. Each group keeps its node collection and its
 * character offset from the start of the run. The offset comes from summing node lengths, not from
 * reading any text.
 */
using BrideTo.Core;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace AlbeTix.APL64WpfSession
{
    public class AplLineSynNodes : INotifyPropertyChanged
    {
        SynNodes _SynNodesLine;
        /// <summary>
        /// Character offset of the line's first node, counted from the start of the whole node
        /// sequence.
        /// </summary>
        int      _SynNodesLineOffset;

        public AplLineSynNodes()
        {

        }
        public SynNodes           SynNodesLine
        {
            get { return _SynNodesLine; }
            set
            {
                _SynNodesLine         = value;
                this.OnPropertyChanged("SynNodesLine");
            }
        }

        public int SynNodesLineOffset
        {
            get { return _SynNodesLineOffset; }
            set
            {
                _SynNodesLineOffset   = value;
                this.OnPropertyChanged("SynNodesLineOffset");
            }
        }

        /// <summary>
        /// A line is closed after each Delimiter node, and the delimiter stays as that line's last
        /// node. Example: node lengths 3, 1 (Delimiter), 4 give line one with two nodes at offset 0
        /// and line two with one node at offset 4. Empty input returns an empty collection. A
        /// trailing delimiter does not add an empty last line.
        /// </summary>
        public static ObservableCollection<AplLineSynNodes> PartitionSynNodesByNewLineDelimiter(SynNodes synNodes)
        {
            ObservableCollection<AplLineSynNodes> Lines = new ObservableCollection<AplLineSynNodes>();
            SynNodes curLine                            = new SynNodes();
            int curOffset                               = 0;
            int curPos                                  = 0;
            foreach (var synNode in synNodes)
            {
                curLine.Add(synNode);
                curPos                                 += synNode.Length;
                if (synNode.Type == BrideTo.Data.SynType.Delimiter)
                {
                    Lines.Add(new AplLineSynNodes { SynNodesLine = curLine, SynNodesLineOffset = curOffset });
                    curLine                             = new SynNodes();
                    curOffset                          += curPos;
                    curPos                              = 0;
                }
            }
            // Keeps nodes that follow the final delimiter as a last line of their own.
            if (curLine.Count > 0)
            {
                Lines.Add(new AplLineSynNodes { SynNodesLine = curLine, SynNodesLineOffset = curOffset });
            }
            return Lines;
        }

        /// <summary>
        /// Both XML helpers hand the work to the shared XMLTools generic methods for this type.
        /// </summary>
        public static string SerializeToXML(AplLineSynNodes wp)
        {
            return AlbeTix.XMLTools.Tools.SerializeToXML<AplLineSynNodes>(wp);
        }

        public static  AplLineSynNodes DeSerializeFromXML(string s)
        {
            return AlbeTix.XMLTools.Tools.DeSerializeFromXML<AplLineSynNodes>(s);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
