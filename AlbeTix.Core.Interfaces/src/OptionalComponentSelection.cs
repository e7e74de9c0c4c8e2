using System.Collections.ObjectModel;

namespace AlbeTix.Core.Interfaces
{
    /// <summary>
    /// Operations over the ExcludedItems grid shared by the WRE and CPC
    /// 'Configure' panes.
    /// </summary>
    public sealed class OptionalComponentSelection
    {
        /// <summary>
        /// Ensures an entry exists in 'items' for every describable component,
        /// defaulting new entries to not-excluded.
        /// </summary>
        public void Synchronize(ObservableCollection<OptionalExcludedItems> items)
        {
            // Only adds rows and never removes them. Existing rows keep their IsSelected value,
            // and rows for components absent from the catalog are left untouched.
            foreach (OptionalComponentDescriptor descriptor in OptionalComponentCatalog.All)
            {
                if (!items.Any(e => e.WreComponent == descriptor.Component))
                {
                    items.Add(new OptionalExcludedItems
                    {
                        WreComponent = descriptor.Component,
                        IsSelected = false
                    });
                }
            }
        }

        public bool IsExcluded(ObservableCollection<OptionalExcludedItems> items, OptionalComponentWre component)
        {
            // A component with no row counts as included. With duplicate rows, only the first row
            // decides.
            return items.FirstOrDefault(e => e.WreComponent == component)?.IsSelected ?? false;
        }

        /// <summary>
        /// The describable components still included in 'items'.
        /// </summary>
        public IEnumerable<OptionalComponentDescriptor> Included(ObservableCollection<OptionalExcludedItems> items)
        {
            // This is evaluated lazily, so the result reflects 'items' at enumeration time.
            return OptionalComponentCatalog.All.Where(d => !IsExcluded(items, d.Component));
        }
    }
}
