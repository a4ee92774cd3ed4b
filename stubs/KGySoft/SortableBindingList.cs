// Stand-in for KGySoft.CoreLibraries' SortableBindingList<T> (namespace KGySoft.ComponentModel),
// which no package registry here serves: a BindingList that a bound DataGridView can sort by a
// column's property.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace KGySoft.ComponentModel
{
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool isSorted;
        private PropertyDescriptor sortProperty;
        private ListSortDirection sortDirection = ListSortDirection.Ascending;

        public SortableBindingList() { }

        public SortableBindingList(IList<T> list) : base(list) { }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => isSorted;
        protected override PropertyDescriptor SortPropertyCore => sortProperty;
        protected override ListSortDirection SortDirectionCore => sortDirection;

        /// <summary>
        /// Sorts the items in place by the property's values; nulls come first, and values that
        /// are not IComparable are compared by their text.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            List<T> items = new List<T>(Items);
            Comparison<T> compare = (a, b) =>
            {
                object x = prop.GetValue(a), y = prop.GetValue(b);
                int result;
                if (x == null || y == null)
                    result = (x == null ? 0 : 1) - (y == null ? 0 : 1);
                else if (x is IComparable cx && x.GetType() == y.GetType())
                    result = cx.CompareTo(y);
                else
                    result = string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
                return direction == ListSortDirection.Ascending ? result : -result;
            };
            // A stable sort: rows with equal values keep their order.
            int[] order = new int[items.Count];
            for (int i = 0; i < order.Length; i++)
                order[i] = i;
            Array.Sort(order, (i, j) => { int c = compare(items[i], items[j]); return c != 0 ? c : i.CompareTo(j); });

            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            Items.Clear();
            foreach (int i in order)
                Items.Add(items[i]);
            RaiseListChangedEvents = raise;

            sortProperty = prop;
            sortDirection = direction;
            isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
        }
    }
}
