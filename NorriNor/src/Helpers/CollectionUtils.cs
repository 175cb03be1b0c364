using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NorriNor.Helpers
{
    public static class CollectionUtils
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }

        /// <summary>
        /// A new collection of the same items, so adding to or removing from one leaves the other.
        /// </summary>
        public static ObservableCollection<T> Clone<T>(this ObservableCollection<T> source)
        {
            return new ObservableCollection<T>(source);
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}
