/*
 * Describes one user-defined tool: menu text, an action text, a shortcut key with four modifier
 * flags, and documentation, all raising change notifications for data binding.
 * SetAplUserToolArgsColl scans the action text and rebuilds the argument list from it, adding one
 * AplUserToolArg for each ⍵-name or ∇ it finds. AplUserToolArgsCollNoSelections gives that list
 * without the runtime-selection entries. The shortcut key is stored as a string so the XML
 * serializer can save it, and AplUserToolKey converts it to and from a WPF Key.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using AlbeTix.XMLTools;

namespace AlbeTix.SessionConfigOpts
{
    public class AplUserTool : INotifyPropertyChanged

    {
        private string _AplUserToolMenuText;
        private string _AplUserToolActionText;
        private string _AplUserToolKeyForXml;
        private bool _AplUserToolModifierShift;
        private bool _AplUserToolModifierAlt;
        private bool _AplUserToolModifierControl;
        private bool _AplUserToolModifierWindows;
        private ObservableCollection<AplUserToolArg> _AplUserToolArgsColl = new ObservableCollection<AplUserToolArg>();
        public string _AplUserToolDocumentation = "";

        public AplUserTool()
        {
        }

        /// <summary>
        /// Rebuilds AplUserToolArgsColl from the action text; the action text setter does not do
        /// this itself. Every occurrence adds an entry, so a repeated name gives repeated
        /// arguments. Example: "f ⍵x1 ∇ ⍵x1" yields "⍵x1", "Current Runtime Selection", "⍵x1" in
        /// that order, and the ⍵ entries get empty values.
        /// </summary>
        public void SetAplUserToolArgsColl()
        {
            // A new collection replaces the old one, so earlier argument values are discarded and
            // bound views get a change notification.
            AplUserToolArgsColl = new ObservableCollection<AplUserToolArg>();

            // A null action text is turned into an empty one, which also raises a change
            // notification for the action text.
            if (AplUserToolActionText == null)
            {
                AplUserToolActionText = "";
            }
            if (AplUserToolActionText.Contains('⍵') || AplUserToolActionText.Contains('∇'))
            {
                string actionText = AplUserToolActionText;
                string sPromptText;
                AplUserToolArg uToolArg = new AplUserToolArg();
                var VarList = new List<char>();
                for (int actionTextPointer = 0; actionTextPointer < actionText.Length; actionTextPointer++)
                {
                    // Finds the next ⍵ or ∇ at or after the pointer. The for-loop's increment then
                    // moves past whatever the branch below consumed.
                    int iVarPointer = actionText.IndexOfAny(new char[] { '⍵', '∇' }, actionTextPointer);
                    if (iVarPointer == -1)
                    {
                        break; //No more args referenced
                    }
                    else if (actionText[iVarPointer] == '⍵')
                    {
                        actionTextPointer = iVarPointer;
                        VarList = new List<char>() { '⍵' };
                        // Collects the name that follows ⍵: letters, digits and the character with
                        // code 0x2359, stopping at the first other character. The pointer is left
                        // on the last collected character.
                        for (int iOMega = iVarPointer + 1; iOMega < actionText.Length; iOMega++)
                        {
                            if (!(char.IsLetter(actionText[iOMega]) || char.IsNumber(actionText[iOMega]) || actionText[iOMega]==(char)0x2359))
                            {
                                break;
                            }
                            else
                            {
                                VarList.Add(actionText[iOMega]);
                                actionTextPointer = iOMega;
                            }
                        }
                        // The label keeps the leading ⍵, e.g. "⍵x1". A bare ⍵ followed by a space
                        // gives the label "⍵".
                        sPromptText = new String(VarList.ToArray());
                        uToolArg = new AplUserToolArg()
                        {
                            AplUserToolArgLabel = sPromptText,
                            AplUserToolArgValue = "",
                            IsAplUserToolArgCurrentSelection = false,
                        };
                    }
                    else
                    {
                        actionTextPointer = iVarPointer;
                        // No name is read after ∇. Its label and value are the fixed text that
                        // AplUserToolArgsCollNoSelections filters out.
                        uToolArg = new AplUserToolArg()
                        {
                            AplUserToolArgLabel = "Current Runtime Selection",
                            AplUserToolArgValue = "Current Runtime Selection",
                            IsAplUserToolArgCurrentSelection = true,
                        };


                    }
                    AplUserToolArgsColl.Add(uToolArg);
                }
            }

            return;
        }



        /// <summary>
        /// Raised by every property setter with that property's name; the null-conditional call
        /// skips raising when no handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }


        public string AplUserToolMenuText
        {
            get
            {
                return _AplUserToolMenuText;
            }
            set
            {
                _AplUserToolMenuText = value;
                OnPropertyChanged(nameof(AplUserToolMenuText));
            }
        }
        public string AplUserToolActionText
        {
            get
            {
                return _AplUserToolActionText;
            }
            set
            {
                _AplUserToolActionText = value;
                OnPropertyChanged(nameof(AplUserToolActionText));
            }
        }
        public string AplUserToolkeyforXml
        {
            get
            {
                return _AplUserToolKeyForXml;
            }
            set
            {
                _AplUserToolKeyForXml = value;
                OnPropertyChanged(nameof(AplUserToolkeyforXml));
            }
        }
        /// <summary>
        /// Not serialized itself; the key is stored as its name string in AplUserToolkeyforXml. A
        /// null or empty string reads as Key.None, otherwise KeyConverter parses the name. Setting
        /// it raises notifications for both properties.
        /// </summary>
        [XmlIgnore]
        public Key AplUserToolKey
        {
            get
            {
                if (string.IsNullOrEmpty(AplUserToolkeyforXml))
                { return Key.None; }
                KeyConverter keyConvert = new KeyConverter();
                return (Key)keyConvert.ConvertFromString(AplUserToolkeyforXml);
            }
            set
            {
                AplUserToolkeyforXml = value.ToString();
                OnPropertyChanged(nameof(AplUserToolKey));
            }
        }
        public bool AplUserToolModifierShift
        {
            get
            {
                return _AplUserToolModifierShift;
            }
            set
            {
                _AplUserToolModifierShift = value;
                OnPropertyChanged(nameof(AplUserToolModifierShift));
            }
        }
        public bool AplUserToolModifierAlt
        {
            get
            {
                return _AplUserToolModifierAlt;
            }
            set
            {
                _AplUserToolModifierAlt = value;
                OnPropertyChanged(nameof(AplUserToolModifierAlt));
            }
        }
        public bool AplUserToolModifierControl
        {
            get
            {
                return _AplUserToolModifierControl;
            }
            set
            {
                _AplUserToolModifierControl = value;
                OnPropertyChanged(nameof(AplUserToolModifierControl));
            }
        }
        public bool AplUserToolModifierWindows
        {
            get
            {
                return _AplUserToolModifierWindows;
            }
            set
            {
                _AplUserToolModifierWindows = value;
                OnPropertyChanged(nameof(AplUserToolModifierWindows));
            }
        }

        public ObservableCollection<AplUserToolArg> AplUserToolArgsColl
        {
            get
            {
                return _AplUserToolArgsColl;
            }
            set
            {
                _AplUserToolArgsColl = value;
                OnPropertyChanged(nameof(AplUserToolArgsColl));
            }
        }

        /// <summary>
        /// Built fresh on each read, keeping only entries whose label differs from "Current Runtime
        /// Selection", i.e. those made from ⍵ names. Adding to or removing from the returned
        /// collection does not change AplUserToolArgsColl, though the items are the same objects.
        /// </summary>
        public ObservableCollection<AplUserToolArg> AplUserToolArgsCollNoSelections 
        {
            get
            {
                ObservableCollection<AplUserToolArg> aplUserToolArgsColl = new ObservableCollection<AplUserToolArg>();
                foreach(AplUserToolArg arg in AplUserToolArgsColl)
                {
                    if (!arg.AplUserToolArgLabel.Equals("Current Runtime Selection"))
                    {
                        aplUserToolArgsColl.Add(arg);
                    }
                }
                return aplUserToolArgsColl;
            }
        }

        public string AplUserToolDocumentation
        {
            get
            {
                return _AplUserToolDocumentation;
            }
            set
            {
                _AplUserToolDocumentation = value;
                OnPropertyChanged(nameof(AplUserToolDocumentation));
            }
        }

        /// <summary>
        /// Both helpers delegate to the shared XML tools. XmlIgnore keeps AplUserToolKey out, so
        /// the key round-trips through AplUserToolkeyforXml.
        /// </summary>
        public static string SerializeToXML(AplUserTool wp)
        {
            return Tools.SerializeToXML(wp);
        }
        public static AplUserTool DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<AplUserTool>(s);
        }



    }
}
