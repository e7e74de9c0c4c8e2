/*
 * Holds one argument of a user tool: a label taken from the tool's action text, the value entered
 * for it, and a flag marking the runtime-selection placeholder. Each of these raises change
 * notifications when set.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AlbeTix.SessionConfigOpts
{
    public class AplUserToolArg : INotifyPropertyChanged

    {
        /// <summary>
        /// Label and value start empty, so AplUserToolArgLabelForDisplay can be read on a new
        /// instance without hitting a null label.
        /// </summary>
        private string _AplUserToolArgLabel = "";
        private string _AplUserToolArgValue = "";
        private bool _IsAplUserToolArgCurrentSelection;

        public AplUserToolArg()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public string AplUserToolArgLabel
        {
            get
            {
                return _AplUserToolArgLabel;
            }
            set
            {
                _AplUserToolArgLabel = value;
                OnPropertyChanged(nameof(AplUserToolArgLabel));
            }
        }

        /// <summary>
        /// Computed only and excluded from XML. It removes every ∇ and ⍵ from the label, so "⍵x1"
        /// shows as "x1" and "Current Runtime Selection" is unchanged.
        /// </summary>
        [XmlIgnore]
        public string AplUserToolArgLabelForDisplay
        {
            get
            {
                return AplUserToolArgLabel.Replace("∇", "").Replace("⍵", "");
            }
        }

        public string AplUserToolArgValue
        {
            get
            {
                return _AplUserToolArgValue;
            }
            set
            {
                _AplUserToolArgValue = value;
                OnPropertyChanged(nameof(AplUserToolArgValue));
            }
        }

        public bool IsAplUserToolArgCurrentSelection
        {
            get
            {
                return _IsAplUserToolArgCurrentSelection;
            }
            set
            {
                _IsAplUserToolArgCurrentSelection = value;
                OnPropertyChanged(nameof(IsAplUserToolArgCurrentSelection));
            }
        }

    }
}
