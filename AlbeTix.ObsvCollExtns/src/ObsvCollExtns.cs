using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace AlbeTix.ObsvCollExtns
{
    public static class ObsvCollExtns
    {
        /// <summary>
        /// Copies the sequence, in order, into a new collection.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
    }
}
