using System.Collections.Concurrent;

namespace Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Interfaces;

/// <summary>
/// Provides information update extensions for collections
/// </summary>
public static partial class CollectionExtensions
{
	/// <summary>
	/// Projects the entries from <paramref name="source"/> on the matching entries in <paramref name="destination"/> (using <paramref name="matcher"/> for identification)
	/// </summary>
	/// <typeparam name="TS">Source entry type</typeparam>
	/// <typeparam name="TD">Destination entry type</typeparam>
	/// <param name="destination">The destination collection</param>
	/// <param name="source">The source collection</param>
	/// <param name="matcher">A function which determines whether the specified source entry is equal to the destination entry</param>
	/// <param name="merger">A function which projects the specified source entry on the specified destination entry</param>
	public static void UpdateFrom<TS, TD>(this ICollection<TD> destination, IEnumerable<TS> source, Func<TS, TD, bool> matcher, Action<TS, TD> merger)
		where TD : class
	{
		foreach (TS item in source)
		{
			TD destinationItem = destination.FirstOrDefault(d => matcher(item, d));
			if (destinationItem == null)
				throw new InvalidOperationException("Could not locate entry to update");

			merger(item, destinationItem);
		}
	}

	/// <summary>
	/// Projects the entries from <paramref name="destination"/> to <paramref name="source"/>
	/// </summary>
	/// <typeparam name="TS">Source entry type</typeparam>
	/// <typeparam name="TDK">Destination dictionary key type</typeparam>
	/// <typeparam name="TDV">Destination dictionary value type</typeparam>
	/// <param name="destination">The destination collection</param>
	/// <param name="source">The source collection</param>
	/// <param name="matcher">A function which determines whether the specified source entry is equal to the destination entry</param>
	/// <param name="merger">A function which projects the specified source entry on the specified destination entry</param>
	public static void UpdateFrom<TS, TDK, TDV>(this IDictionary<TDK, TDV> destination, IEnumerable<TS> source, Func<TS, KeyValuePair<TDK, TDV>, bool> matcher, Action<TS, KeyValuePair<TDK, TDV>> merger)
	{
		foreach (TS item in source)
		{
			KeyValuePair<TDK, TDV> destinationItem = destination.FirstOrDefault(d => matcher(item, d));
			if (destinationItem.Equals(default(KeyValuePair<TDK, TDV>)))
				throw new InvalidOperationException("Could not locate entry to update");

			merger(item, destinationItem);
		}
	}


	/// <summary>
	/// Projects the entries from <paramref name="source"/> on <paramref name="destination"/> (using <paramref name="matcher"/> for identification), adding the missing ones
	/// </summary>
	/// <typeparam name="TS">Source entry type</typeparam>
	/// <typeparam name="TD">Destination entry type</typeparam>
	/// <param name="destination">The destination collection</param>
	/// <param name="source">The source collection</param>
	/// <param name="matcher">A function which determines whether the specified source entry is equal to the destination entry</param>
	/// <param name="merger">A function which projects the specified source entry on the specified destination entry</param>
	/// <param name="adder">A function which adds the non-existent items</param>
	public static void UpdateFrom<TS, TD>(this ICollection<TD> destination, IEnumerable<TS> source, Func<TS, TD, bool> matcher, Action<TS, TD> merger, Action<TS> adder) where TD : class
	{
		//update the existing items, and add the new items
		foreach (TS item in source)
		{
			TD destinationItem = destination.FirstOrDefault(d => matcher(item, d));
			// new item
			if (destinationItem == null)
				adder(item);
			// existing item
			else
				merger(item, destinationItem);
		}
	}


	/// <summary>
	/// Projects and removes the entries from <paramref name="destination"/> to <paramref name="source"/> (using <paramref name="matcher"/> for identification)
	/// </summary>
	/// <typeparam name="TS">Source entry type</typeparam>
	/// <typeparam name="TD">Destination entry type</typeparam>
	/// <param name="destination">The destination collection</param>
	/// <param name="source">The source collection</param>
	/// <param name="matcher">A function which determines whether the specified source entry is equal to the destination entry</param>
	/// <param name="merger">A function which projects the specified source entry on the specified destination entry</param>
	/// <param name="adder">A function which adds the non-existent items</param>
	/// <param name="remove">An optional action which performs the removal of the item. By default this removes the item from the collection</param>
	public static void SyncFrom<TS, TD>(this ICollection<TD> destination, IEnumerable<TS> source, Func<TS, TD, bool> matcher, Action<TS, TD> merger, Action<TS> adder, Action<TD> remove = null) where TD : class
	{
		// delete the items which do not exist in the source
		foreach (TD d in destination.Where(d => !source.Any(s => matcher(s, d))).ToArray())
		{
			if (remove != null)
			{
				remove(d);
			}
			else
			{
				destination.Remove(d);
			}
		}

		// update the existing items, and add the new items
		foreach (TS item in source)
		{
			TD destinationItem = destination.FirstOrDefault(d => matcher(item, d));
			// new item
			if (destinationItem == null)
				adder(item);
			// existing item
			else
				merger(item, destinationItem);
		}
	}


	/// <summary>
	/// Projects and removes the entries from <paramref name="destination"/> to <paramref name="source"/> (using <see cref="IHaveAName.Name"/> for identification)
	/// </summary>
	/// <typeparam name="TS">Source entry type</typeparam>
	/// <typeparam name="TD">Destination entry type</typeparam>
	/// <param name="destination">The destination collection</param>
	/// <param name="source">The source collection</param>
	/// <param name="merger">A function which projects the specified source entry on the specified destination entry</param>
	/// <param name="adder">A function which adds the non-existent items</param>
	/// <param name="remove">An optional action which performs the removal of the item. By default this removes the item from the collection</param>
	public static void SyncFromUsingName<TS, TD>(this ICollection<TD> destination, IEnumerable<TS> source, Action<TS, TD> merger, Action<TS> adder, Action<TD> remove = null)
		where TS : IHaveAName
		where TD : class, IHaveAName
	{
		// create dictionary with capacity, then fill it in using the lookup key, so we can be confident our list is the right length.
		var sourceLookup = source.ToDictionaryWithCapacity(i => i.Name);
		var destinationLookup = destination.ToDictionaryWithCapacity(i => i.Name);

		// Remove
		destinationLookup.Keys.Where(name => !sourceLookup.ContainsKey(name)).ToArray().ForEach(name =>
		{
			if (remove != null)
			{
				remove(destinationLookup[name]);
			}
			else
			{
				destination.Remove(destinationLookup[name]);
			}
		});

		// Update and create
		sourceLookup.ForEach(item =>
		{
			if (destinationLookup.TryGetValue(item.Key, out TD existingItem))
			{
				merger(item.Value, existingItem);
			}
			else
			{
				adder(item.Value);
			}
		});

		// Tidy up
		sourceLookup.Clear();
		destinationLookup.Clear();
	}



	/// <summary>
	/// Projects and removes the entries from <paramref name="destination"/> to <paramref name="source"/> (using <see cref="IIdentifiable.Id"/> for identification)
	/// </summary>
	/// <typeparam name="TS">Source entry type</typeparam>
	/// <typeparam name="TD">Destination entry type</typeparam>
	/// <param name="destination">The destination collection</param>
	/// <param name="source">The source collection</param>
	/// <param name="merger">A function which projects the specified source entry on the specified destination entry</param>
	/// <param name="adder">A function which adds the non-existent items</param>
	/// <param name="remove">An action which performs the removal of the item</param>
	public static void SyncFromUsingId<TS, TD>(this ICollection<TD> destination, IEnumerable<TS> source, Action<TS, TD> merger, Action<TS> adder, Action<TD> remove)
		where TS : IIdentifiable
		where TD : IIdentifiable
	{
		// create dictionary with capacity, then fill it in using the lookup key, so we can be confident our list is the right length.
		var sourceLookup = source.ToDictionaryWithCapacity(i => i.Id);
		var destinationLookup = destination.ToDictionaryWithCapacity(i => i.Id);

		// Remove
		destinationLookup.Keys.Where(id => !sourceLookup.ContainsKey(id)).ToArray().ForEach(id => remove(destinationLookup[id]));

		// Update and create
		sourceLookup.ForEach(item =>
		{
			if (destinationLookup.TryGetValue(item.Key, out TD existingItem))
			{
				merger(item.Value, existingItem);
			}
			else
			{
				adder(item.Value);
			}
		});

		// Tidy up
		sourceLookup.Clear();
		destinationLookup.Clear();
	}

	#region Convenience methods

	/// <summary>
	/// Clears the elements from the collection
	/// </summary>
	/// <typeparam name="T">Entry type</typeparam>
	/// <param name="queue">The collection to clear</param>
	public static void Clear<T>(this ConcurrentQueue<T> queue)
	{
		while (queue.TryDequeue(out _)) { }
	}

	#endregion
}
