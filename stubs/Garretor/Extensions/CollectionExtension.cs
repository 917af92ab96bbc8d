// Stand-in for the maker's framework (Garretor.Extensions.Windows.Forms): the collection helpers
// that the screens call.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Garretor.Extensions.Windows.Forms
{
    public static class CollectionExtension
    {
        public static void ForEach<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, Action<KeyValuePair<TKey, TValue>> action)
        {
            foreach (KeyValuePair<TKey, TValue> pair in dictionary)
            {
                action(pair);
            }
        }

        /// <summary>
        /// Inserts the items at index in their order, then tells the bound controls once.
        /// </summary>
        public static void InsertRange<T>(this BindingList<T> list, int index, IEnumerable<T> items)
        {
            bool raise = list.RaiseListChangedEvents;
            list.RaiseListChangedEvents = false;
            foreach (T item in items)
            {
                list.Insert(index++, item);
            }
            list.RaiseListChangedEvents = raise;
            if (raise)
            {
                list.ResetBindings();
            }
        }
    }
}
