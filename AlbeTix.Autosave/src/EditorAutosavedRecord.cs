/*
 * Describes one autosaved editor item: function text or variable XML, with its name, identifier,
 * creation time and an attached DceasInfo. Properties raise PropertyChanged on every set.
 * SerializeToXML copies the record, runs FnText and each Dceas entry's InsertedText and
 * RemovedText through Dceas.ReplaceNewLineAndSpace, then serializes the copy. DeSerializeFromXML
 * reverses those same fields with Dceas.RestoreNewLineAndSpace, so the two methods must stay in
 * step.
 */
using BrideTo.Core;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using AlbeTix.XMLTools;


namespace AlbeTix.Autosave
{
    public class EditorAutosavedRecord : INotifyPropertyChanged
    {
        /// <summary>
        /// Left at DateTime.MinValue unless a caller sets it; nothing here stamps the time.
        /// </summary>
        private DateTime _DateAutosavedRcdCreated;
        public DateTime DateAutosavedRcdCreated
        {
            get
            {
                return _DateAutosavedRcdCreated;
            }
            set
            {
                _DateAutosavedRcdCreated = value;
                OnPropertyChanged("DateAutosavedRcdCreated");

            }

        }
        private string _ObjectName = "";
        public string ObjectName
        {
            get
            {
                return _ObjectName;
            }
            set
            {
                _ObjectName = value;
                OnPropertyChanged("ObjectName");

            }

        }
        private AutosavedRecordTypes _RecordType;
        public AutosavedRecordTypes RecordType
        {
            get
            {
                return _RecordType;
            }
            set
            {
                _RecordType = value;
                OnPropertyChanged("RecordType");

            }

        }
        /// <summary>
        /// Defaults to Guid.Empty; no new Guid is generated here.
        /// </summary>
        private Guid _RecordGuid;
        public Guid RecordGuid
        {
            get
            {
                return _RecordGuid;
            }
            set
            {
                _RecordGuid = value;
                OnPropertyChanged("RecordGuid");

            }

        }
        /// <summary>
        /// VarXml is serialized as is, unlike FnText, which is transformed on write and on read.
        /// </summary>
        private string _VarXml = "";
        public string VarXml
        {
            get
            {
                return _VarXml;
            }
            set
            {
                _VarXml = value;
                OnPropertyChanged("VarXml");

            }

        }
        private string _FnText = "";
        public string FnText
        {
            get
            {
                return _FnText;
            }
            set
            {
                _FnText = value;
                OnPropertyChanged("FnText");

            }

        }
        private DceasInfo _dceasInfo;
        public DceasInfo dceasInfo
        {
            get
            {
                return _dceasInfo;
            }
            set
            {
                _dceasInfo = value;
                OnPropertyChanged("dceasInfo");

            }

        }

         

        /// <summary>
        /// Nested, so outside code refers to it as EditorAutosavedRecord.AutosavedRecordTypes.
        /// </summary>
        public enum AutosavedRecordTypes
        {
            Fn,
            Var
        }
        public EditorAutosavedRecord() { }
        /// <summary>
        /// Makes a new record with the same values. The three strings are copied into new string
        /// instances, null stays null, and dceasInfo is copied through its own Clone.
        /// </summary>
        public EditorAutosavedRecord Clone()
        {
            return new()
            {
                RecordType = RecordType,
                DateAutosavedRcdCreated = DateAutosavedRcdCreated,
                ObjectName = ObjectName == null ? null : new string(ObjectName.ToCharArray()),
                RecordGuid = RecordGuid,
                VarXml = VarXml == null ? null : new string(VarXml.ToCharArray()),
                FnText = FnText == null ? null : new string(FnText.ToCharArray()),
                dceasInfo = dceasInfo == null ? null : dceasInfo.Clone()
             

            };
        }


        public static string SerializeToXML(EditorAutosavedRecord wp)
        {
            // Works on a clone, so the reassigned FnText does not alter the caller's record.
            EditorAutosavedRecord wpTmp = wp.Clone();
            // A record without dceasInfo skips the loop, and only FnText is transformed.
            if (wpTmp.dceasInfo != null)
            {
                foreach (Dceas d in wpTmp.dceasInfo.listDceas)
                {
                    d.InsertedText = Dceas.ReplaceNewLineAndSpace(d.InsertedText);
                    d.RemovedText = Dceas.ReplaceNewLineAndSpace(d.RemovedText);


                }
            }

            wpTmp.FnText = Dceas.ReplaceNewLineAndSpace(wpTmp.FnText);

            return Tools.SerializeToXML<EditorAutosavedRecord>(wpTmp);

        }
        public static EditorAutosavedRecord DeSerializeFromXML(string s)
        {
            // Tools.DeSerializeFromXML alone would leave FnText and the Dceas texts in their
            // replaced form; the steps below undo that.
            EditorAutosavedRecord wpTmp = Tools.DeSerializeFromXML<EditorAutosavedRecord>(s);

            wpTmp.FnText = Dceas.RestoreNewLineAndSpace(wpTmp.FnText);
            // The loop runs only when dceasInfo came back non-null.
            if (wpTmp.dceasInfo != null)
            {
                foreach (Dceas d in wpTmp.dceasInfo.listDceas)
                {
                    d.InsertedText = Dceas.RestoreNewLineAndSpace(d.InsertedText);
                    d.RemovedText = Dceas.RestoreNewLineAndSpace(d.RemovedText);


                }
            }

            return wpTmp;
        }


        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// Every property setter calls this with the name passed explicitly, so the
        /// CallerMemberName default is not relied on.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        }


    }
}
