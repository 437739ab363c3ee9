using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UI.Common.CustomElements
{
	public static class ObservableCollectionExtensions
	{
		/// <summary>
		/// Sorts in place using Move so bound views get move notifications rather than a reset.
		/// </summary>
		public static void Sort<T>(this ObservableCollection<T> collection, Comparison<T> comparison)
        {
            var sortableList = new List<T>(collection);
            sortableList.Sort(comparison);

            for (int i = 0; i < sortableList.Count; i++)
            {
                // Searches from i, so a duplicate already placed before i stays put; each pass
                // copies the collection and costs O(n) time.
                collection.Move(new List<T>(collection).IndexOf(sortableList[i], i), i);
            }
        }
	}
}
