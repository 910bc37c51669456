using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces;


namespace Calretec.ExpertEstimation.Utils
{
	/// <summary>
	/// Builds display paths for items linked to their parent by ParentId.
	/// </summary>
	public class PathExtractor<TItem> : IPathExtractor<TItem> where TItem : IIdentifiable, IHaveAParent
	{

		/// <summary>
		/// Gets the relative path of an item in a flat collection
		/// </summary>
		/// <param name="item"></param>
		/// <param name="collection">A flat collection</param>
		/// <param name="getPathComponent"></param>
		/// <returns>The closest parent</returns>
		public string GetItemPath(TItem item, TItem[] collection, Func<TItem, string> getPathComponent)
		{
			if (item == null)
			{
				throw new ArgumentNullException(nameof(item));
			}

			if (collection == null) 
			{
				throw new ArgumentNullException(nameof(collection));
			}

			// An empty Guid never counts as a parent, so top-level items whose ParentId is empty
			// return an empty string instead of matching another item whose Id is empty.
			var parent = collection.FirstOrDefault((i) => i.Id == item.ParentId && i.Id != Guid.Empty);
			return parent == null ? string.Empty : getPathComponent(parent);
		}

		/// <summary>
		/// Gets the full path of an item by recursing up the tree
		/// </summary>
		/// <param name="item"></param>
		/// <param name="itemLookup">A flat lookup of all items</param>
		/// <param name="getPathComponent"></param>
		/// <param name="separator">Default is "\"</param>
		/// <returns></returns>
		public string GetItemFullPath(TItem item, IReadOnlyDictionary<Guid, TItem> itemLookup, Func<TItem, string> getPathComponent, string separator = @"\")
		{
			if (item == null)  
			{
				throw new ArgumentNullException(nameof(item));
			}

			if (itemLookup == null) 
			{
				throw new ArgumentNullException(nameof(itemLookup));
			}

			if (getPathComponent == null) 
			{
				throw new ArgumentNullException(nameof(getPathComponent));
			}

			// The walk climbs from the item to the root, pushing each component onto a stack so
			// that the join reads from root down to item; for example A\B\C for C whose parent is
			// B, whose parent is A.
			var currentItem = item;
			var parentItem = item;
			var pathComponents = new Stack<string>();

			do
			{
				currentItem = parentItem;
				pathComponents.Push(getPathComponent(currentItem));
			}
			while (itemLookup.TryGetValue(currentItem.ParentId, out parentItem) && !ReferenceEquals(parentItem, currentItem));

			return string.Join(separator, pathComponents);
		}
	}
}
