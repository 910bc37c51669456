/*
 * Holds a list of unsigned integers; Cache.New pops the smallest one to reuse a freed index block.
 */
using System.Collections.Generic;

namespace LansaLin.FlexFile
{
	class ULStack
	{
		List<uint> aItems;
		internal ULStack()
		{
			aItems = new List<uint>(100);
		}
		internal int Count
		{
			get { return aItems.Count; }
		}
		internal void Reset()
		{
			aItems.Clear();
		}
		internal void Push(uint ulValue)
		{
			aItems.Add(ulValue);
		}

		/// <summary>
		/// Removes the last item pushed; on an empty stack the index is -1 and List throws.
		/// </summary>
		internal uint Pop()
		{
			uint uiRetValue;
			int lastindex = aItems.Count - 1;
			uiRetValue = aItems[lastindex];
			aItems.RemoveAt(lastindex);
			return uiRetValue;
		}

		/// <summary>
		/// Linear scan for the minimum; with duplicates the first one found is removed, since only
		/// a strictly lower value replaces it. An empty stack throws at aItems[0].
		/// </summary>
		internal uint PopSmallest()
		{
			uint uiLowestValue = aItems[0];
			int iLowestItem = 0;
			int iItem = 0;
			aItems.ForEach(delegate(uint uiValue) {
				if (uiValue < uiLowestValue)
				{
					uiLowestValue = uiValue;
					iLowestItem = iItem;
				}
				iItem++;
			});
			aItems.RemoveAt(iLowestItem);
			return uiLowestValue;
		}
	}
}
