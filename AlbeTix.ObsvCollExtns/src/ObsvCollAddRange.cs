using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace AlbeTix.ObsvCollExtns
{
    public static class ObsvCollAddRange
    {
        /// <summary>
        /// Adds the items, in order, at the end of the collection (one change notice per item).
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
                collection.Add(item);
        }
    }
}
