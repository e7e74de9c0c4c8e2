/*
 * Pairs an executed statement with the result statements it produced, and keeps a rendered view
 * that merges all results into one statement. Assigning AplStmtTypeResultColl raises its change
 * notice and then rebuilds AplStmtRenderedResultsColl, which raises a second notice. Adding to or
 * removing from the existing result collection does not rebuild the view; only assigning a new
 * collection does. The rendered view is excluded from XML, while the exec statement and the
 * results are serialized through the shared XMLTools helpers.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;

namespace AlbeTix.APL64WpfSession
{
    public class AplStmtMasterDetail : INotifyPropertyChanged
    {
        /// <summary>
        /// The default exec statement carries six spaces of text.
        /// </summary>
        AplStmt _AplStmtTypeExec           = new AplStmt { AplStmtType = AplStmt.AplStmtTypes.Exec,
                                                              AplText = new string(' ', 6) };
        ObservableCollection<AplStmt> _AplStmtTypeResultColl = new ObservableCollection<AplStmt>();
        ObservableCollection<AplStmt> _AplStmtRenderedResultsColl = new ObservableCollection<AplStmt>();

        public AplStmtMasterDetail()
        {
        }

        public AplStmt                       AplStmtTypeExec
        {
            get { return _AplStmtTypeExec; }
            set
            {
                _AplStmtTypeExec             = value;
                this.OnPropertyChanged("AplStmtTypeExec");
            }

        }
        public ObservableCollection<AplStmt>  AplStmtTypeResultColl
        {
            get { return _AplStmtTypeResultColl; }
            set
            {
                _AplStmtTypeResultColl       = value;
                this.OnPropertyChanged("AplStmtTypeResultColl");
                // The rendered view is rebuilt after the results are stored, because
                // SetAplStmtRenderedResultsColl reads them back through the property.
                this.AplStmtRenderedResultsColl = this.SetAplStmtRenderedResultsColl();
            }
        }
        [XmlIgnore]
        public ObservableCollection<AplStmt> AplStmtRenderedResultsColl
        {
            get { return _AplStmtRenderedResultsColl; }
            set
            {
                _AplStmtRenderedResultsColl   = value;
                this.OnPropertyChanged("AplStmtRenderedResultsColl");
            }
        }


        /// <summary>
        /// Merges every result into a single statement. Text is joined with line breaks and no
        /// trailing break, so "a" and "b" become "a", a newline, then "b". The per-line syntax
        /// groups are appended in order, and the same group objects are shared with the source
        /// results. The ancestor, time stamp, type and debug flags are overwritten on each pass, so
        /// the last result's values remain. An empty result collection yields an empty collection,
        /// not a blank statement.
        /// </summary>
        private ObservableCollection<AplStmt> SetAplStmtRenderedResultsColl()
        {
            if(this.AplStmtTypeResultColl.Count == 0)
                    return new ObservableCollection<AplStmt>();

            AplStmt aplStmtConcatenatedMasterDetailResultsDetail = new AplStmt {AplSynNodesPartitioned = new ObservableCollection<AplLineSynNodes>() };
            var s = new StringBuilder();
            for(int i=0; i < this.AplStmtTypeResultColl.Count(); i++)
            {
                var curItm = this.AplStmtTypeResultColl[i];
                aplStmtConcatenatedMasterDetailResultsDetail.AplStmtAncestor        = curItm.AplStmtAncestor;
                aplStmtConcatenatedMasterDetailResultsDetail.AplStmtTimeStamp       = curItm.AplStmtTimeStamp;
                aplStmtConcatenatedMasterDetailResultsDetail.AplStmtType            = curItm.AplStmtType;
                foreach(var lineOfTokens in curItm.AplSynNodesPartitioned)
                    aplStmtConcatenatedMasterDetailResultsDetail.AplSynNodesPartitioned.Add(lineOfTokens);
                if(i == this.AplStmtTypeResultColl.Count() - 1)
                    s.Append(curItm.AplText);
                else
                    s.AppendLine(curItm.AplText);
                aplStmtConcatenatedMasterDetailResultsDetail.DebugImageFlags        = curItm.DebugImageFlags;
                // Adds one per result item regardless of how many lines its text holds, starting
                // from the statement's -1 default.
                aplStmtConcatenatedMasterDetailResultsDetail.NumberOfRowsInAplStmt += 1;
            }
            aplStmtConcatenatedMasterDetailResultsDetail.AplText                    = s.ToString();
            return new ObservableCollection<AplStmt> { aplStmtConcatenatedMasterDetailResultsDetail };
        }

        public static string SerializeToXML(AplStmtMasterDetail aplStmts)
        {
            return AlbeTix.XMLTools.Tools.SerializeToXML<AplStmtMasterDetail>(aplStmts);
        }

        public static  AplStmtMasterDetail DeSerializeFromXML(string s)
        {
            return AlbeTix.XMLTools.Tools.DeSerializeFromXML<AplStmtMasterDetail>(s);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
