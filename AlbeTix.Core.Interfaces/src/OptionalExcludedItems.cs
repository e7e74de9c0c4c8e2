/*
 * One row of the ExcludedItems grid. WreComponent picks the catalog entry, and IsSelected marks it
 * as excluded, which is how OptionalComponentSelection.IsExcluded reads it.
 */
using AlbeTix.XMLTools;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace AlbeTix.Core.Interfaces
{
    public class OptionalExcludedItems : INotifyPropertyChanged
    {
        private OptionalComponentWre _wreComponent;
        private bool _isSelected = false;

        /// <summary>
        /// Kept out of XML; only the WreComponent setter sets it, from the catalog's DisplayName.
        /// </summary>
        [XmlIgnore]
        public string Name { get; private set; }
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged();
            }
        }

        public OptionalComponentWre WreComponent
        {
            get => _wreComponent;
            set
            {
                _wreComponent = value;
                // OptionalComponentCatalog.Get throws ArgumentOutOfRangeException for a component
                // missing from the catalog. This setter raises no PropertyChanged event, so a
                // bound Name does not refresh.
                Name = OptionalComponentCatalog.Get(value).DisplayName;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Serializes an OptionalComponentWre value, not the item, through XMLTools.Tools.
        /// </summary>
        public static string SerializeToXML(OptionalComponentWre info)
        {
            return AlbeTix.XMLTools.Tools.SerializeToXML(info);
        }

        public static OptionalComponentWre DeSerializeFromXML(string s)
        {
            return AlbeTix.XMLTools.Tools.DeSerializeFromXML<OptionalComponentWre>(s);
        }
    }
}
