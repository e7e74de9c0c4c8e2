using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

using AlbeTix.SessionConfigOpts;
using AlbeTix.ObsvCollExtns;
using AlbeTix.XMLTools;

using BrideTo.Core;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Holds the session statements in display order plus a master/detail view that groups each
    /// container statement with its Result statements, and serializes to XML.
    /// </summary>
    public class AplStmts : INotifyPropertyChanged
    {
        private ObservableCollection<AplStmt> _AplStmtColl = new ObservableCollection<AplStmt>();
        private ObservableCollection<AplStmtMasterDetail> _AplStmtMasterDetailColl = new ObservableCollection<AplStmtMasterDetail>();
        private List<int> _AplStmtCollIndexForMultiLine = new List<int>();
        private List<BrideTo.Core.DebugFlags> _ExpandedDebugFlagsForTextEditor = new List<BrideTo.Core.DebugFlags>();

        public AplStmts()
        {
            // Only the collection present at construction is hooked here;
            // UpdateAplStmtCollFromAplStmtMasterDetailColl hooks its own replacement, while other
            // assignments of AplStmtColl leave the new collection without this handler.
            AplStmtColl.CollectionChanged += AplStmtColl_CollectionChanged;
        }

    private void AplStmtColl_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // Only Add is handled; removals, moves and replacements leave the stored line numbers of
        // later statements unchanged.
        if (System.Collections.Specialized.NotifyCollectionChangedAction.Add == e.Action)
        {
            // Can't just append fresh stmts to the expanded text indices because the debugger stmt already considering
            // the end of the expanded text. Fix that below.

            foreach (AplStmt aplStmt in e.NewItems)
            {
                UpdateAplStmtExpandedTextIndices(aplStmt);
            }
        }
    }

    // The collection index for each stmt line in the expanded multi-line APL session text has to be
    // adjusted if a new stmt is added in the middle of the other stmts
    public void RefreshAplStmtCollIndexForMultiLine()
    {
        // Both the index list and the debug flag list are rebuilt from scratch on each call.
        AplStmtCollIndexForMultiLine.Clear();
        ExpandedDebugFlagsForTextEditor.Clear();
        foreach (AplStmt aplStmt in AplStmtColl)
        {
            // Every line gets the position of aplStmt in AplStmtColl.
            AddAplStmtCollIndexForMultiLine(aplStmt);
        }
    }

        private void UpdateAplStmtExpandedTextIndices(AplStmt aplStmt)
        {
            // Normalizing CRLF to LF first makes a Windows line break count as one line; with
            // StringSplitOptions.None a trailing newline still adds an empty final line.
            string[] stmtTextLines = aplStmt.AplText.Replace("\r\n", "\n").Split(new string[] { "\n" }, StringSplitOptions.None);
            int stmtIndex = AplStmtColl.IndexOf(aplStmt);
            // Both fields equal to -1 mark a statement not yet placed, so a statement added with
            // preset values keeps them.
            if ((stmtIndex != -1) && (aplStmt.LineNumberInExpandedText == -1) && (aplStmt.NumberOfRowsInAplStmt == -1))
            {
                // Statement update action is indicated by the index pointing to a real statement and both line number and number of rows being the default value
                if (stmtIndex == 0)
                {
                    aplStmt.LineNumberInExpandedText = 1;
                }
                else
                {
                    // Lines are 1-based and follow on from the previous statement: one starting at
                    // line 4 with 3 rows puts this one at line 7.
                    aplStmt.LineNumberInExpandedText = AplStmtColl[stmtIndex - 1].LineNumberInExpandedText + AplStmtColl[stmtIndex - 1].NumberOfRowsInAplStmt;
                }
                // An empty text still counts as one row, because Split returns a single empty
                // element.
                aplStmt.NumberOfRowsInAplStmt = stmtTextLines.Count();
            }
        }

    private void AddAplStmtCollIndexForMultiLine(AplStmt aplStmt)
    {
        string[] stmtTextLines = aplStmt.AplText.Replace("\r\n", "\n").Split(new string[] { "\n" }, StringSplitOptions.None);
        for (int lineidx = 0; lineidx < stmtTextLines.Length; lineidx++)
        {
            AplStmtCollIndexForMultiLine.Add(AplStmtColl.IndexOf(aplStmt));
            // The first line carries the statement's own flags; the last line of a multi-line
            // statement is marked as last, and middle lines as continuing.
            if (0 == lineidx)
            {
                ExpandedDebugFlagsForTextEditor.Add(aplStmt.DebugImageFlags);
            }
            else if (lineidx == stmtTextLines.Length - 1 && stmtTextLines.Length > 1) 
            {
                ExpandedDebugFlagsForTextEditor.Add(DebugFlags.AplLastStmtLine);
            } else
            {
                ExpandedDebugFlagsForTextEditor.Add(DebugFlags.AplContinuingStmtLine);
            }
        }
    }

        public ObservableCollection<AplStmt> AplStmtColl
        {
            get
            {
                return _AplStmtColl;
            }
            set
            {
                _AplStmtColl = value;
                OnPropertyChanged("AplStmtColl");
            }
        }

        [XmlIgnore]
        public List<int> AplStmtCollIndexForMultiLine
        {
            get
            {
                return _AplStmtCollIndexForMultiLine;
            }
            set
            {
                _AplStmtCollIndexForMultiLine = value;
                OnPropertyChanged("AplStmtCollIndexForMultiLine");
            }
        }

        public ObservableCollection<AplStmtMasterDetail> AplStmtMasterDetailColl
        {
            get
            {
                return _AplStmtMasterDetailColl;
            }
            set
            {
                _AplStmtMasterDetailColl = value;
                OnPropertyChanged("AplStmtMasterDetailColl");
            }
        }

    // List of debugging flags corresponding to AplStmtColl elements, except that we need to capture
    // statements that have multiple lines, so the sequence of debugging flags for such statements
    // would be AplFirstStmtLine, AplContinuingStmtLine, and then AplLastStmtLine for the bracketing
    // class statements, and AplOutputStmtLine for the control character bracketed output statements
    [XmlIgnore]
    public List<DebugFlags> ExpandedDebugFlagsForTextEditor
    {
        get
        {
            return _ExpandedDebugFlagsForTextEditor;
        }
        set
        {
            _ExpandedDebugFlagsForTextEditor = value;
            OnPropertyChanged("ExpandedDebugFlagsForTextEditor");
        }
    }

    /// <summary>
    /// Rebuilds the grouping from scratch: each Exec, CallBack or Interp statement becomes a
    /// master, and its details are all Result statements sharing its ancestor Guid.
    /// </summary>
    public void UpdateAplStmtMasterDetailCollFromAplStmtColl()
        {
            AplStmtMasterDetailColl.Clear();
            foreach (AplStmt aplStmt in AplStmtColl)
            {
                if ((AplStmt.AplStmtTypes.Exec == aplStmt.AplStmtType) ||
                    (AplStmt.AplStmtTypes.CallBack == aplStmt.AplStmtType)||
                    (AplStmt.AplStmtTypes.Interp == aplStmt.AplStmtType))
                {
                    AplStmtMasterDetail asmd = new AplStmtMasterDetail
                    {
                        AplStmtTypeExec = aplStmt,
                        AplStmtTypeResultColl = new ObservableCollection<AplStmt>()
                    };
                    // This replaces the empty collection set in the initializer; Results from
                    // anywhere in the session count, not just those after the master.
                    asmd.AplStmtTypeResultColl = AplStmtColl.
                                                 Where(elt => 
                                                        (elt.AplStmtAncestor == aplStmt.AplStmtAncestor) && 
                                                        (elt.AplStmtType == AplStmt.AplStmtTypes.Result)
                                                        ).ToObservableCollection();

                    AplStmtMasterDetailColl.Add(asmd);
                }
            }
        }

        /// <summary>
        /// Inverse of the grouping: each master followed directly by its Results, so the order
        /// depends on AplStmtMasterDetailColl, not on time stamps.
        /// </summary>
        public void UpdateAplStmtCollFromAplStmtMasterDetailColl()
        {
            // Replacing the collection raises the property change, so bound views rebind.
            AplStmtColl = new ObservableCollection<AplStmt>();
            AplStmtColl.CollectionChanged += AplStmtColl_CollectionChanged;
            foreach (AplStmtMasterDetail asmd in AplStmtMasterDetailColl)
            {
                AplStmtColl.Add(asmd.AplStmtTypeExec);
                AplStmtColl.AddRange(asmd.AplStmtTypeResultColl);
            }
        }

        /// <summary>
        /// Returns -1 if the master statement is no longer in AplStmtColl.
        /// </summary>
        public int GetIndexOfAplStmtFromAplStmtMasterDetail(AplStmtMasterDetail asmd)
        {
            return AplStmtColl.IndexOf(asmd.AplStmtTypeExec);
        }

    public AplStmtMasterDetail AddAplContainerStmt(AplStmt aplStmt)
    {
        // The order of this code is a little unusual to avoid weird behavior in MVVM "do'er" code
        // Add first the AplStmt to the AplStmtColl, and then the AplStmtMasterDetail to the AplStmtMasterDetailColl
        // This is the way the other code works, so when the stmtmasterdetailcollchanged event fires the
        // DataGridContainer code can look up the Terminal using the ancestor GUID 
        AplStmtColl.Add(aplStmt);
        AplStmtMasterDetail asmd = new AplStmtMasterDetail
        {
            AplStmtTypeExec = aplStmt
        };
        AplStmtMasterDetailColl.Add(asmd);
        return asmd;
    }

        // NOTE: this method is for adding native functions, and they can have arbitrary stuff output to the display
        // So, not just simple output statements like ⎕Out or ⎕ScreenOut
        public AplStmtMasterDetail AddDetailStmts(
                                                    List<string> stmtTexts, 
                                                    DateTime outputWhen, 
                                                    Guid containerAncestor,
                                                    AplStmt.AplStmtTypes containerType,
                                                    string containerStmtText,
                                                    DebugFlags flags,
                                                    ObservableCollection<AplLineSynNodes> containerSynNodesPartitioned,
                                                    ISynContext synContext,
                                                    out bool ContainerStmtCreated,
                                                    out ObservableCollection<AplStmt> ResultStmtsCreated
                                                    )
        {
            ContainerStmtCreated = false;
            ResultStmtsCreated = new ObservableCollection<AplStmt>();

            // Find the right AplStmtMasterDetail entry using the GUID ancestor value
            // If none exists, then create one and add the index into the collection to bracket the Result stmts below
            int idxAsmd = GetAplStmtInAplStmtMasterDetailCollFromAncestor(containerAncestor, containerType, containerStmtText, outputWhen, flags, containerSynNodesPartitioned, out ContainerStmtCreated);
            // Each text becomes a new Result statement tagged with the container's ancestor, so
            // UpdateAplStmtMasterDetailCollFromAplStmtColl groups it under the same master.
            foreach (string stmtText in stmtTexts)
            {
                AplStmt newAplStmt = new AplStmt
                {
                    AplText = stmtText,
                    AplStmtTimeStamp = outputWhen,
                    AplStmtAncestor = containerAncestor,
                    AplStmtType = AplStmt.AplStmtTypes.Result,                      // is Result stmt type so it shows up in the Result column
                    DebugImageFlags = DebugFlags.None,                              // default value OK
                    AplSynNodesPartitioned = AplLineSynNodes.PartitionSynNodesByNewLineDelimiter(synContext.ColorOutput(stmtText))                
                };
                ResultStmtsCreated.Add(newAplStmt);
            }
            if (ResultStmtsCreated.Count() > 0)
            {
                // Results are appended to the end of AplStmtColl even when the master sits earlier
                // in it.
                AplStmtColl.AddRange(ResultStmtsCreated);
                ObservableCollection<AplStmt> NewResults = new ObservableCollection<AplStmt>();
                // A new collection is built and assigned, not appended in place, so the property
                // setter fires and bound detail views refresh.
                NewResults.AddRange(AplStmtMasterDetailColl[idxAsmd].AplStmtTypeResultColl);
                NewResults.AddRange(ResultStmtsCreated);
                AplStmtMasterDetailColl[idxAsmd].AplStmtTypeResultColl = NewResults;
            }
            return AplStmtMasterDetailColl[idxAsmd];
        }

        // NOTE: this method is for adding native functions, and they can have arbitrary stuff output to the display
        // So, not just simple output statements like ⎕Out or ⎕ScreenOut
        public AplStmtMasterDetail AddDetailStmts(ObservableCollection<AplStmt> resultStmts,
                                                    DateTime outputWhen,
                                                    Guid containerAncestor,
                                                    AplStmt.AplStmtTypes containerType,
                                                    string containerStmtText,
                                                    DebugFlags flags,
                                                    ObservableCollection<AplLineSynNodes> containerSynNodesPartitioned,
                                                    ISynContext synContext,
                                                    out bool ContainerStmtCreated,
                                                    out ObservableCollection<AplStmt> ResultStmtsCreated
                                                    )
        {
            ContainerStmtCreated = false;
            ResultStmtsCreated = new ObservableCollection<AplStmt>();

            // Find the right AplStmtMasterDetail entry using the GUID ancestor value
            // If none exists, then create one and add the index into the collection to bracket the Result stmts below
            int idxAsmd = GetAplStmtInAplStmtMasterDetailCollFromAncestor(containerAncestor, containerType, containerStmtText, outputWhen, flags, containerSynNodesPartitioned, out ContainerStmtCreated);
            // The passed statements are changed in place and reused, not copied, so the caller's
            // objects become Result statements of this container.
            foreach (var stmtText in resultStmts)
            {
                stmtText.AplStmtTimeStamp = outputWhen;
                stmtText.AplStmtAncestor = containerAncestor;
                stmtText.AplStmtType = AplStmt.AplStmtTypes.Result;
                stmtText.DebugImageFlags = DebugFlags.None ;
                stmtText.AplSynNodesPartitioned = AplLineSynNodes.PartitionSynNodesByNewLineDelimiter(synContext.ColorOutput(stmtText.AplText));
                ResultStmtsCreated.Add(stmtText);
            }
            if (ResultStmtsCreated.Count() > 0)
            {
                AplStmtColl.AddRange(ResultStmtsCreated);
                ObservableCollection<AplStmt> NewResults = new ObservableCollection<AplStmt>();
                NewResults.AddRange(AplStmtMasterDetailColl[idxAsmd].AplStmtTypeResultColl);
                NewResults.AddRange(ResultStmtsCreated);
                AplStmtMasterDetailColl[idxAsmd].AplStmtTypeResultColl = NewResults;
            }
            return AplStmtMasterDetailColl[idxAsmd];
        }

        // NOTE: this method is for adding only ⎕ScreenOut or ⎕Out output statements
        public AplStmtMasterDetail AddDetailStmts(List<string> stmtTexts, DateTime outputWhen, ISynContext synContext, AplStmtMasterDetail asmd, out bool ContainerStmtCreated, out ObservableCollection<AplStmt> ResultStmtsCreated)
        {
            // This overload never creates a container; asmd must already have an AplStmtTypeExec,
            // whose ancestor the new Results take on.
            ContainerStmtCreated = false;
            ResultStmtsCreated = new ObservableCollection<AplStmt>();
            
            // Just add this statement to the ancestor already set up by the Exec stmt of the previous APL statement
            foreach (string stmtText in stmtTexts)
            {
                AplStmt newAplStmt = new AplStmt
                {
                    AplText = stmtText,
                    AplStmtTimeStamp = outputWhen,
                    AplStmtAncestor = asmd.AplStmtTypeExec.AplStmtAncestor,
                    AplStmtType = AplStmt.AplStmtTypes.Result,                      // is Result stmt type so it shows up in the Result column
                    DebugImageFlags = DebugFlags.None,                              // default value OK
                    AplSynNodesPartitioned = AplLineSynNodes.PartitionSynNodesByNewLineDelimiter(synContext.ColorOutput(stmtText))
                };
                ResultStmtsCreated.Add(newAplStmt);
            }
            if (ResultStmtsCreated.Count() > 0)
            {
                AplStmtColl.AddRange(ResultStmtsCreated);
                ObservableCollection<AplStmt> NewResults = new ObservableCollection<AplStmt>();
                NewResults.AddRange(asmd.AplStmtTypeResultColl);
                NewResults.AddRange(ResultStmtsCreated);
                asmd.AplStmtTypeResultColl = NewResults;
            }
            return asmd;
        }

        [XmlIgnore]
        private AplSessionOptions _aplSessionOptions = new AplSessionOptions();

        [XmlIgnore]
        public AplSessionOptions aplSessionOptions
        {
            get
            {
                return _aplSessionOptions;
            }
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged("aplSessionOptions");
            }
        }

        // This method returns the index into the AplStmtMasterDetail collection that has the corresponding Ancestor and AplStmtType - creates one if none is found
        // Used when adding Result stmts from Exec or other container stmts like native function calls to the session
        public int GetAplStmtInAplStmtMasterDetailCollFromAncestor(Guid ancestor, AplStmt.AplStmtTypes stmtTypeToFind, string containerStmtText, DateTime outputWhen, BrideTo.Core.DebugFlags flags, ObservableCollection<AplLineSynNodes> containerSynNodesPartitioned, out bool containerStmtCreated)
        {
            // Searches from the end, so when several masters share an ancestor and type the most
            // recent one wins.
            int retAsmdIdx;

            AplStmtMasterDetail aplStmt = new AplStmtMasterDetail();
            int idxAsmd = -1;
            // Find the ancestor and do nothing if it's already in the control object
            for (int idx = AplStmtMasterDetailColl.Count - 1; idx >= 0; idx--)
            {
                aplStmt = AplStmtMasterDetailColl[idx];
                if(aplStmt.AplStmtTypeExec.AplStmtType == stmtTypeToFind &&
                    aplStmt.AplStmtTypeExec.AplStmtAncestor == ancestor)
                {
                    idxAsmd = idx;
                    break;
                }
            }
            if (idxAsmd != -1)
            {
                retAsmdIdx = idxAsmd;
                containerStmtCreated = false;
            }
            else
            {
                // This is a Result stmt that is the first of a new ancestor - not predicated by a ⎕ScreenOut or ⎕OUt
                // Create Master stmt - which is a .NET native Fcn result, and need to add one, and maybe two, Result stmts to the
                // detail rows of the collection
                //
                // Create master stmt
                AplStmt aplContainerStmt = new AplStmt
                {
                    AplText = containerStmtText,
                    AplStmtTimeStamp = outputWhen,
                    AplStmtAncestor = ancestor,
                    AplStmtType = stmtTypeToFind,
                    DebugImageFlags = flags, //this is where we hit the debug flag
                    AplSynNodesPartitioned = containerSynNodesPartitioned
                };

                // AddAplContainerStmt appends to AplStmtMasterDetailColl, so the new master is
                // always at Count - 1.
                AplStmtMasterDetail asmd = AddAplContainerStmt(aplContainerStmt);

                // Return the index number where the master stmt was added to the collection
                retAsmdIdx = AplStmtMasterDetailColl.Count() - 1;
                containerStmtCreated = true;
            }

            return retAsmdIdx;
        }

        /// <summary>
        /// Fields marked XmlIgnore, such as the line index and debug flag lists and the options,
        /// are not included, so they are empty after a round trip.
        /// </summary>
        public static string SerializeToXML(AplStmts aplStmts)
        {
            // Marshals the session control object into XML string format to pass across the process boundary
            return Tools.SerializeToXML(aplStmts);
        }

        // Converts XML into an AplStmts object, which is handed off to the session control in AlbeTix.APL64WpfClient
        public static AplStmts DeSerializeFromXML(string s)
        {
            // Unmarshals the session control XML string into an instance of the session control object in the session process
            return Tools.DeSerializeFromXML<AplStmts>(s);
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
