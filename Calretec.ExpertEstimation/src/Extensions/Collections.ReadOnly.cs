using System.Collections;

namespace Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

/// <summary>
/// Provides readonly wrapper extensions for collections
/// </summary>
public static partial class CollectionExtensions
{
	/// <summary>
	/// Creates a read-only wrapper around the specified collection.
	/// </summary>
	/// <typeparam name="T">The type of the elements in the collection.</typeparam>
	/// <param name="source">The source collection.</param>
	/// <returns>A read-only wrapper around the specified collection.</returns>
	public static IReadOnlyCollection<T> AsReadOnly<T>(this ICollection<T> source)
	{
		if (source == null)
			throw new ArgumentNullException(nameof(source));

		return source as IReadOnlyCollection<T> ?? new ReadOnlyCollectionAdapter<T>(source);
	}

	/// <summary>
	/// A read-only wrapper around an underlying collection.
	/// </summary>
	/// <typeparam name="T">The type of the elements in the collection.</typeparam>
	private sealed class ReadOnlyCollectionAdapter<T> : IReadOnlyCollection<T>
	{
		private readonly ICollection<T> _source;

		/// <summary>
		/// Initializes a new instance of the <see cref="ReadOnlyCollectionAdapter{T}"/> class.
		/// </summary>
		/// <param name="source">The source collection.</param>
		public ReadOnlyCollectionAdapter(ICollection<T> source)
		{
			_source = source;
		}

		/// <summary>
		/// Gets the number of elements in the collection.
		/// </summary>
		public int Count => _source.Count;

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>An enumerator that can be used to iterate through the collection.</returns>
		public IEnumerator<T> GetEnumerator() => _source.GetEnumerator();

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>An enumerator that can be used to iterate through the collection.</returns>
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
