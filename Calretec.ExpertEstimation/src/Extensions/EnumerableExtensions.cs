using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Serilog;

namespace Calretec.ExpertEstimation.Extensions
{
	public static class EnumerableExtensions
	{
		/// <summary>
		/// Orders strings by length only, shortest first; strings of equal length compare as equal
		/// whatever their content. A null argument throws.
		/// </summary>
		public class StringLengthComparer : IComparer<string>
		{
			public int Compare(string x, string y)
			{
				if (x.Length > y.Length) return 1;
				if (x.Length < y.Length) return -1;
				else return 0;
			}
		}
		/// <summary>
		/// Orders strings by length only, longest first; strings of equal length compare as equal.
		/// </summary>
		public class StringLengthDescendingComparer : IComparer<string>
		{
			public int Compare(string x, string y)
			{
				if (x.Length < y.Length) return 1;
				if (x.Length > y.Length) return -1;
				else return 0;
			}
		}

		public static IEnumerable<T> WithoutNullElements<T>(this IEnumerable<T> items, params Func<T, object>[] elementSelectors)
		{
			// if this is null, will act like one element was passed that is itself 
			if (elementSelectors == null) elementSelectors = new Func<T, object>[] {element => element};

			// Drops null items and items where any selector yields null. Null selectors in the
			// array are skipped, and a null source gives null rather than throwing.
			return items?.Where(i => i != null && elementSelectors.Where(e=>e != null).All(e => e(i) != null));
		}
		public static T[] WithoutNullElements<T>(this T[] items, params Func<T, object>[] elementSelectors)
		{
			return items.AsEnumerable().WithoutNullElements(elementSelectors).ToArray();
		}

		public static TResult MinOrDefault<T, TResult>(this ICollection<T> items, Func<T, TResult> selector, TResult @default)
		{
			// Min and Max on an empty sequence of a value type throw, so the empty check supplies
			// the default instead.
			return items.Any() ? items.Min(selector) : @default;
		}

		public static TResult MaxOrDefault<T, TResult>(this ICollection<T> items, Func<T, TResult> selector, TResult @default)
		{
			return items.Any() ? items.Max(selector) : @default;
		}

		/// <summary>
		/// Perform an action for each item in the collection.  The action's side-effects (if any) will modify items values.
		/// </summary>
		/// <param name="items">The items.</param>
		/// <param name="action">The action.</param>
		/// <exception cref="System.ArgumentNullException">
		/// items
		/// or
		/// action
		/// </exception>
		[DebuggerStepThrough]
		public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
		{
			if (items == null) throw new ArgumentNullException(nameof(items));
			if (action == null) throw new ArgumentNullException(nameof(action));

			foreach (var i in items)
				action(i);
		}

		/// <summary>
		/// Tests a <see cref="System.Collections.Generic.IEnumerable{T}"/> to see if it is either null or empty.
		/// </summary>
		/// <typeparam name="T">The element type of the <see cref="IEnumerable{T}"/>.</typeparam>
		/// <param name="items">Collection of elements.</param>
		/// <returns>
		///   <c>true</c> if the specified items has none; otherwise, <c>false</c>.
		/// </returns>
		public static bool None<T>(this IEnumerable<T> items)
		{
			return items == null || !items.Any();
		}

		/// <summary>
		/// Tests a <see cref="System.Collections.Generic.IEnumerable{T}"/> to see if it is either null or empty.
		/// </summary>
		/// <typeparam name="T">The element type of the <see cref="IEnumerable{T}"/>.</typeparam>
		/// <param name="items">Collection of elements.</param>
		/// <param name="predicate">Criteria to filter the items.</param>
		/// <returns>
		///   <c>true</c> if the specified items has none; otherwise, <c>false</c>.
		/// </returns>
		public static bool None<T>(this IEnumerable<T> items, Func<T, bool> predicate)
		{
			return items == null || !items.Any(predicate);
		}

		/// <summary>
		/// Tests an enumerable for null or no entries.
		/// </summary>
		/// <typeparam name="T">The type of the elements in the source enumerable.</typeparam>
		/// <param name="items">The items.</param>
		/// <returns>
		///   <c>true</c> if the item is null or doesn't have items; otherwise, <c>false</c>.
		/// </returns>
		public static bool NullOrNone<T>(this IEnumerable<T> items)
		{
			return (items == null || !items.Any());
		}

		/// <summary>
		/// Tests an enumerable for null or no entries that satisfy the predicate.
		/// </summary>
		/// <typeparam name="T">The type of the elements in the source enumerable.</typeparam>
		/// <param name="items">The items.</param>
		/// <param name="predicate">Criteria to filter the queried items.</param>
		/// <returns>
		///   <c>true</c> if the item is null or doesn't have items; otherwise, <c>false</c>.
		/// </returns>
		public static bool NullOrNone<T>(this IEnumerable<T> items, Func<T, bool> predicate)
		{
			return (items == null || !items.Any(predicate));
		}

		/// <summary>
		/// Tests an enumerable for at least one entry that satisfies the predicate.
		/// </summary>
		/// <typeparam name="T">The type of the elements in the source enumerable.</typeparam>
		/// <param name="items">The items.</param>
		/// <param name="predicate">Criteria to filter the queried items.</param>
		/// <returns>
		///   <c>true</c> if the items are not null and at least one satisfies the predicate; otherwise, <c>false</c>.
		/// </returns>
		public static bool AtLeastOne<T>(this IEnumerable<T> items, Func<T, bool> predicate)
		{
			return (items != null && items.Any(predicate));
		}

		/// <summary>
		/// True when every one of the given values is among the items (the items may hold more).
		/// </summary>
		public static bool ContainsAll<T>(this IEnumerable<T> items, IEnumerable<T> values)
		{
			return items != null && !values.Except(items).Any();
		}

		/// <summary>
		/// Queries a <see cref="System.Collections.Generic.IEnumerable{T}"/> to determine whether any element's case
		/// insensitive string property is equal to the comparison string.
		/// </summary>
		/// <typeparam name="T">The element type of the <see cref="IEnumerable{T}"/>.</typeparam>
		/// <param name="source">Collection of elements.</param>
		/// <param name="propertyAccessor">String property of an element.</param>
		/// <param name="comparisonValue">The comparison value.</param>
		/// <param name="comparisonStrategy">The comparison strategy.</param>
		/// <returns>
		///   <c>true</c> if any case insensitive string <paramref name="propertyAccessor"/> of an element in <paramref name="source"/> is
		///   equal to the <paramref name="comparisonValue"/>; otherwise, <c>false</c>.
		/// </returns>
		/// <remarks>
		///   This method supports case insensitive string property comparisons on element types that respond to the
		///   <see cref="object.ToString"/> method. If a property on a type is not a <see cref="string"/>
		///   then the property must provide a case insensitive <see cref="object.ToString"/> implementation.
		/// </remarks>
		public static bool AnyStringPropertyEquals<T>(this IEnumerable<T> source,
								Func<T, string> propertyAccessor,
								string comparisonValue,
								StringComparison comparisonStrategy = StringComparison.InvariantCultureIgnoreCase)
		{
			return (source != null && propertyAccessor != null && comparisonValue != null)
					&& source.Any(
						item =>
							{
								string propertyValue = propertyAccessor(item);

								return propertyValue != null && string.Equals(propertyValue, comparisonValue, comparisonStrategy);
							});
		}

		/// <summary>
		/// Gets a sequence of elements in a tree using a depth-first search.
		/// </summary>
		/// <typeparam name="T">The type of the nodes in the tree sequence.</typeparam>
		/// <param name="source">A collection of root elements of a tree.</param>
		/// <param name="getChildren">A function used to get child elements from a tree node.</param>
		/// <returns>A sequence of elements in a tree using a depth-first search.</returns>
		public static IEnumerable<T> DepthFirst<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> getChildren)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			if (getChildren == null) throw new ArgumentNullException(nameof(getChildren));

			foreach (var child in source)
			{
				// Each parent is yielded before its descendants. getChildren is called twice per
				// node, so it must return the same children both times. Deep trees nest one
				// iterator per level.
				yield return child;
				if (getChildren(child) != null)
				{
					foreach (var c in getChildren(child).DepthFirst(getChildren))
					{
						yield return c;
					}
				}
			}
		}

		/// <summary>
		/// Gets all the values of the provided enum type, except those marked with the EnumValueNotUsed attribute.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public static IEnumerable<T> GetAll<T>()
		{
			foreach (var val in Enum.GetValues(typeof(T)))
			{
				// Values the enum declares under more than one name appear once for each name.
				var attribute = val.GetAttribute<EnumValueNotUsedAttribute>();
				if (attribute == null) yield return (T)val;
			}
		}

		/// <summary>
		/// Uses three states (yes, no, or maybe) to return if some or all of the elements
		/// in a collection meet a criteria.
		/// </summary>
		/// <typeparam name="T">
		/// The type of the elements in the collection.
		/// </typeparam>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="collection"/> is null.
		/// </exception>
		public static bool? TristateAll<T>(this IEnumerable<T> collection, Func<T, bool> predicate)
		{
			if (collection == null) throw new ArgumentNullException(nameof(collection));

			var hasTrue = false;
			var hasFalse = false;
			var hasItems = false;

			foreach (var item in collection)
			{
				hasItems = true;
				if (predicate(item))
				{
					hasTrue = true;
				}
				else
				{
					hasFalse = true;
				}
				// Stops as soon as both outcomes are seen, because the answer is already mixed.
				if (hasTrue && hasFalse) return null;
			}

			// An empty collection gives false, all-true gives true, and all-false gives false.
			return hasItems && hasTrue;
		}

		/// <summary>
		/// Returns the single, common value in a collection, or null
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="items"></param>
		/// <returns></returns>
		public static T? SameOrNull<T>(this IEnumerable<T> items) where T : struct
		{
			// Returns a value only when every item is equal. For example {3,3} gives 3, {3,4}
			// gives null and empty gives null.
			var distinctValues = items.Distinct().ToArray();
			return distinctValues.Length == 1 ? (T?)distinctValues[0] : null;
		}

		/// <summary>
		/// Returns a common single value using a selector to transform the items, or null
		/// </summary>
		/// <typeparam name="TSource"></typeparam>
		/// <typeparam name="TResult"></typeparam>
		/// <param name="items"></param>
		/// <param name="selector"></param>
		/// <returns></returns>
		public static TResult? SameOrNull<TSource, TResult>(this IEnumerable<TSource> items, Func<TSource, TResult> selector) where TResult : struct
		{
			return items.Select(selector).SameOrNull();
		}

		/// <summary>
		/// Returns a single common value in a collection, or a default value if there is none
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="items"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public static T SameOrDefault<T>(this IEnumerable<T> items, T defaultValue)
		{
			var distinctValues = items.Distinct().ToArray();
			return distinctValues.Length == 1 ? distinctValues[0] : defaultValue;
		}

		/// <summary>
		/// Returns the single common value in a collection, or the type's default if there is none
		/// </summary>
		public static T SameOrDefault<T>(this IEnumerable<T> items)
		{
			return items.SameOrDefault(default(T));
		}

		/// <summary>
		/// Returns a common single value using a selector to transform the items, or a default value if there is none
		/// </summary>
		/// <typeparam name="TSource"></typeparam>
		/// <typeparam name="TResult"></typeparam>
		/// <param name="items"></param>
		/// <param name="selector"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public static TResult SameOrDefault<TSource, TResult>(this IEnumerable<TSource> items, Func<TSource, TResult> selector, TResult defaultValue = default(TResult))
		{
			return items.Select(selector).SameOrDefault(defaultValue);
		}

		public static IOrderedEnumerable<T> OrderBy<T, TKey>(
			this IEnumerable<T> source,
			Func<T, TKey> selector,
			TKey[] fixedOrder)
		{
			var comparer = new FixedOrderCollectionComparer<TKey>(fixedOrder);
			return source.OrderBy(selector, comparer);
		}

		private class FixedOrderCollectionComparer<TKey> : IComparer<TKey>
		{
			private readonly TKey[] _fixedOrder;

			public FixedOrderCollectionComparer(TKey[] fixedOrder)
			{
				_fixedOrder = fixedOrder;
			}

			public int Compare(TKey x, TKey y)
			{
				// Keys missing from fixedOrder get index -1, so they sort before every listed key.
				// For example with fixedOrder {B,A}, C sorts first, then B, then A.
				return Array.IndexOf(_fixedOrder, x).CompareTo(Array.IndexOf(_fixedOrder, y));
			}
		}

		/// <summary>
		/// Determines whether two collections are pair-wise equivalent, using the provided compare function
		/// </summary>
		public static bool IsEquivalentTo<TFirst, TSecond>(this ICollection<TFirst> first, ICollection<TSecond> second, Func<TFirst, TSecond, bool> comparer)
		{
			// When second is null this returns false even if first is also null. A null first with
			// a non-null second throws on Count.
			if (second == null) return false;
			if (ReferenceEquals(first, second)) return true;
			// Pairs are compared by position, so the same items in a different order are not
			// equivalent.
			return (first.Count == second.Count) && first.Zip(second, (f, s) => new Tuple<TFirst, TSecond>(f, s)).All(pair => comparer(pair.Item1, pair.Item2));
		}

		/// <summary>
		/// Determines whether two arrays hold equal items in the same order. Two nulls are equal; one null is not.
		/// </summary>
		public static bool IsEqualTo<T>(this T[] x, T[] y)
		{
			if (ReferenceEquals(x, y)) return true;
			if (x is null || y is null) return false;
			return x.SequenceEqual(y);
		}

		/// <summary>
		/// Creates a dictionary sized to the number of elements in the collection.
		/// </summary>
		/// <typeparam name="TSource"></typeparam>
		/// <typeparam name="TKey"></typeparam>
		/// <typeparam name="TElement"></typeparam>
		/// <param name="source"></param>
		/// <param name="keySelector"></param>
		/// <param name="elementSelector"></param>
		/// <param name="comparer"></param>
		/// <returns></returns>
		public static Dictionary<TKey, TElement> ToDictionaryWithCapacity<TSource, TKey, TElement>(
		this ICollection<TSource> source,
		Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector, IEqualityComparer<TKey> comparer)
		{
			if (comparer == null) comparer = EqualityComparer<TKey>.Default;

			if (source == null)
				return new Dictionary<TKey, TElement>(comparer);

			var dictionary = new Dictionary<TKey, TElement>(source.Count, comparer);

			foreach (var e in source)
			{
				// Add throws on a duplicate key under the chosen comparer.
				dictionary.Add(keySelector(e), elementSelector(e));
			}

			return dictionary;
		}

		public static Dictionary<TKey, TElement> ToDictionaryWithCapacity<TSource, TKey, TElement>(
			this ICollection<TSource> source,
			Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector)
		{
			var comparer = EqualityComparer<TKey>.Default;
			return source.ToDictionaryWithCapacity(keySelector,
				elementSelector, comparer);
		}

		public static Dictionary<TKey, TElement> ToDictionaryWithCapacity<TSource, TKey, TElement>(
			this IEnumerable<TSource> source,
			Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector)
		{
			var comparer = EqualityComparer<TKey>.Default;

			// Copies a non-collection source into a list once so its count can size the dictionary
			// and it is not enumerated twice.
			return (source == null) ? new Dictionary<TKey, TElement>() : (source as ICollection<TSource> ?? source.ToList())
				.ToDictionaryWithCapacity(keySelector, elementSelector, comparer);
		}

		public static Dictionary<TKey, TSource> ToDictionaryWithCapacity<TSource, TKey>(
			this IEnumerable<TSource> source,
			Func<TSource, TKey> keySelector)
		{
			return ToDictionaryWithCapacity(source, keySelector, v => v);
		}

		public static T[] ToArrayEx<T>(this IEnumerable<T> collection, string collectionName)
		{
			T[] resultCollection = null;

			try
			{
				resultCollection = collection.ToArray();
			}
			catch (Exception e)
			{
				// The source is enumerated again here to count it, and that can throw the same
				// error inside the catch. The method returns null after a logged failure.
				Log.Warning("{collectionName} encountered an error when converting selected items to an Array (Count: {selectedItemCount}, Error: {error})", collectionName, collection.Count(), e.Message);
			}

			return resultCollection;
		}

		/// <summary>Sum up the non-null items in a collection or stream.</summary>
		/// <param name="items">The items.</param>
		/// <param name="selectorFunc">Function to extract the decimal value from the collection</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="selectorFunc"/> or <paramref name="items"/> is null.
		/// </exception>
		public static decimal? SumNonNullValues<T>(this IEnumerable<T> items, Func<T, decimal?> selectorFunc)
		{
			if (selectorFunc == null) throw new ArgumentNullException(nameof(selectorFunc));
			if (items == null) throw new ArgumentNullException(nameof(items));

			var itemsEnumerated = false;
			var resultTotal = 0m;
			foreach (var item in items)
			{
				// Null items do not count as enumerated. A sequence of only nulls gives null, but
				// non-null items whose values are all null give 0.
				if (item != null)
				{
					itemsEnumerated = true;
					var value = selectorFunc(item);
					if (value != null) resultTotal += value.Value;
				}
			}
			return itemsEnumerated ? resultTotal : (decimal?)null;
		}

		/// <summary>Sum up the items in a collection or stream or return a default value.</summary>
		/// <param name="values">The values.</param>
		/// <returns>The total of non-null values </returns>
		public static decimal? SumValuesOrDefault(this IEnumerable<decimal?> values)
		{
			return values.SumNonNullValues(arg => arg);
		}

		/// <summary>Sum up the items in a collection or stream.</summary>
		/// <param name="values">The values.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">
		/// values
		/// </exception>
		public static decimal? SumValues(this IEnumerable<decimal> values)
		{
			if (values == null) throw new ArgumentNullException(nameof(values));

			bool itemsEnumerated = false;
			decimal resultTotal = 0;
			foreach (decimal item in values)
			{
				itemsEnumerated = true;
				resultTotal += item;
			}

			// An empty sequence gives null rather than 0, so callers can tell "nothing" apart from
			// "sums to zero".
			return itemsEnumerated ? resultTotal : (decimal?)null;
		}

		/// <summary>Sum up the "values" of the items in a collection and can be null.</summary>
		/// <typeparam name="T">The key type of the Dictionary</typeparam>
		/// <param name="values">The values as a dictionary.</param>
		/// <returns></returns>
		public static decimal? SumValuesOrDefault<T>(this IEnumerable<KeyValuePair<T, decimal?>> values)
		{
			return (values?.Select(i => i.Value)).SumValuesOrDefault();
		}

		/// <summary>Sum up the "values" of the items in a collection.</summary>
		/// <typeparam name="T">The key type of the Dictionary</typeparam>
		/// <param name="values">The values as a dictionary.</param>
		/// <returns></returns>
		public static decimal? SumValues<T>(this IEnumerable<KeyValuePair<T, decimal>> values)
		{
			return (values?.Select(i => i.Value)).SumValues();
		}

		/// <summary>Sum up the "values" of a Dictionary and can be null.</summary>
		/// <typeparam name="T">The key type of the Dictionary</typeparam>
		/// <param name="values">The values as a dictionary.</param>
		/// <returns></returns>
		public static decimal? SumValuesOrDefault<T>(this Dictionary<T, decimal?> values)
		{
			return ((IEnumerable<decimal?>)values?.Values).SumValuesOrDefault();
		}

		/// <summary>
		/// Sums the selected values of a collection or returns a default value.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="collection"></param>
		/// <param name="selector"></param>
		/// <returns></returns>
		public static decimal? SumValuesOrDefault<T>(this IEnumerable<T> collection, Func<T, decimal?> selector)
		{
			return collection?.Select(selector).SumValuesOrDefault();
		}
		
		/// <summary>Returns true of the collection is null, empty or has one entry.</summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="collection"></param>
		public static bool IsEmptyOrSingle<T>(this IEnumerable<T> collection)
		{
			// Count() enumerates the whole sequence, unless the source is a collection.
			return (collection == null) || (collection.Count() <= 1);
		}

		/// <summary>
		/// Flattens a tree into a list
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="branch">An node</param>
		/// <param name="results">The destination collection</param>
		public static void FlattenTree<T>(this IEnumerable<T> branch, ICollection<T> results) where T : IHaveChildren<T>
		{
			if (branch == null || results == null) return;
			foreach (var node in branch)
			{
				results.Add(node);
				// Children must not be null. A cycle in the tree recurses until the stack
				// overflows.
				if (node.Children.Any()) node.Children.FlattenTree(results);
			}
		}

		public static double GetDurationInDays(this ICollection<IHaveADateRange> items)
		{
			return items.GetDuration().TotalDays;
		}

		public static double GetDurationInYears(this ICollection<IHaveADateRange> items)
		{
			// Uses the average Julian year of 365.25 days. For example 730.5 days gives 2.0 years.
			return items.GetDurationInDays() / 365.25;
		}

		private static TimeSpan GetDuration(this ICollection<IHaveADateRange> items)
		{
			// Throws on empty because the Today fallbacks below would otherwise give a meaningless
			// span.
			if (items.IsNullOrEmpty()) throw new ArgumentException(@"Collection must have items to determine the date range", nameof(items));
			var earliestStartDate = items.GetEarliestStartDate();
			return items.GetLatestFinishDate() - earliestStartDate;
		}

		public static DateTime GetEarliestStartDate(this IEnumerable<IHaveADateRange> items)
		{
			// A null or empty input gives today's date rather than throwing.
			return items.IsNullOrEmpty() ? DateTime.Today : items.Min(i => i.StartDate);
		}

		public static DateTime GetLatestStartDate(this IEnumerable<IHaveADateRange> items)
		{
			return items.IsNullOrEmpty() ? DateTime.Today : items.Max(i => i.StartDate);
		}

		public static DateTime GetEarliestFinishDate(this IEnumerable<IHaveADateRange> items)
		{
			return items.IsNullOrEmpty() ? DateTime.Today : items.Min(i => i.FinishDate);
		}

		public static DateTime GetLatestFinishDate(this IEnumerable<IHaveADateRange> items)
		{
			return items.IsNullOrEmpty() ? DateTime.Today : items.Max(i => i.FinishDate);
		}

		public static IEnumerable<TResult> SelectWhere<TSource, TResult>(
			this IEnumerable<TSource> source,
			Func<TSource, TResult> selector)
		{
			// Despite the name, this only keeps non-null projections, and it builds the whole list
			// eagerly.
			return source.Aggregate(new List<TResult>(), (accumulator, element) =>
			{
				var result = selector(element);
				if (result != null)
					accumulator.Add(result);
				return accumulator;
			});
		}

		private static IEqualityComparer<TKey> GetComparer<TKey>(object source)
		{
			// try to get comparers for the different types of dictionaries
			var dictType = typeof(Dictionary<,>).MakeGenericType(typeof(TKey), typeof(object));
			// Only an calvetro Dictionary<TKey, object> matches this check. Other value types fall
			// through to the reflection lookup below.
			if (dictType.IsAssignableFrom(source.GetType()))
			{
				var compProp = dictType.GetProperty("Comparer");
				if (compProp != null)
				{
					var comparer = compProp.GetValue(source);
					if (comparer is IEqualityComparer<TKey>)
					{
						return (IEqualityComparer<TKey>)comparer;
					}
				}
			}
			var type = source.GetType();
			// Falls back to any public Comparer or EqualityComparer property whose value has the
			// right key type.
			var prop = type.GetProperty("Comparer") ?? type.GetProperty("EqualityComparer");
			if (prop != null)
			{
				var comparer = prop.GetValue(source);
				if (comparer is IEqualityComparer<TKey>)
				{
					return (IEqualityComparer<TKey>)comparer;
				}
			}

			// default comparer on failure
			return EqualityComparer<TKey>.Default;
		}

		public static Dictionary<TKey, TValue> ToDictionaryWithCapacityOrNull<TKey, TValue>(this IDictionary<TKey, TValue> source)
		{
			return source.ToDictionaryWithCapacityOrNull(v => v);
		}

		public static Dictionary<TKey, TValueResult> ToDictionaryWithCapacityOrNull<TKey, TValueSource, TValueResult>(this IDictionary<TKey, TValueSource> source
												 , Func<TValueSource, TValueResult> valueSelector
												 , IEqualityComparer<TKey> comparer = null)
		{
			// Null and empty inputs both give null, not an empty dictionary.
			if (source == null || source.Count == 0)
				return null;

			// if the comparer wasn't provided then try to see if any are defined on the property
			if (comparer == null)
			{
				// Reusing the source's comparer keeps keys that are distinct in the source (for
				// example ones that differ only by case) from colliding in the copy.
				comparer = GetComparer<TKey>(source);
			}

			var dictionary = new Dictionary<TKey, TValueResult>(source.Count, comparer);
			foreach (var kvp in source)
			{
				dictionary.Add(kvp.Key, valueSelector(kvp.Value));
			}

			return dictionary;
		}

		/// <summary>
		/// Transforms an enumerable source into a List taking advantage of what is known
		/// about the enumerable. This is more efficient than using LINQ ToList.
		/// </summary>
		/// <typeparam name="TSource">type of the enumerable</typeparam>
		/// <typeparam name="TResponse">type of the List to be returned</typeparam>
		/// <param name="source">source enumerable object</param>
		/// <param name="selector">transformation func</param>
		/// <returns></returns>
		private static List<TResponse> TransformOrNull<TSource, TResponse>(
		  IEnumerable<TSource> source,
		  Func<TSource, TResponse> selector
		  )
		{
			if (source == null)
				return null;

			using (var e = source.GetEnumerator())
			{
				// An empty source gives null, the same as a null source.
				if (!e.MoveNext())
				{
					return null;
				}

				// for short collections a list with a default capacity of 10 is fine
				var l = new List<TResponse>(10) { selector(e.Current) };

				while (e.MoveNext())
				{
					l.Add(selector(e.Current));
				}

				// free up the memory that's not used
				l.TrimExcess();

				return l;
			}
		}

		/// <summary>
		/// Transforms an enumerable source into an Array taking advantage of what is known
		/// about the enumerable. A better version of LINQ ToArray.
		/// </summary>
		/// <typeparam name="TSource">source collection type</typeparam>
		/// <param name="source">source collection</param>
		/// <returns>Array</returns>
		public static TSource[] ToArrayOrNull<TSource>(this IEnumerable<TSource> source)
		{

			return TransformOrNull(
			  source,
			  x => x
			)?.ToArray();
		}

		/// <summary>
		/// Transforms an enumerable source into an Array taking advantage of what is known
		/// about the enumerable. A better version of LINQ Select(...).ToArray().
		/// </summary>
		/// <typeparam name="TSource">source collection type</typeparam>
		/// <typeparam name="TResponse">resultant array type</typeparam>
		/// <param name="source">source collection</param>
		/// <param name="selector">transformation function</param>
		/// <returns>Array</returns>
		public static TResponse[] ToArrayOrNull<TSource, TResponse>(
		  this IEnumerable<TSource> source,
		  Func<TSource, TResponse> selector
		  )
		{
			return TransformOrNull(source, selector)?.ToArray();
		}

		/// <summary>
		/// Transforms an enumerable source into a List taking advantage of what is known
		/// about the enumerable. This is a better version of LINQ ToList.
		/// </summary>
		/// <typeparam name="T">type of the enumerable</typeparam>
		/// <param name="source">source enumerable object</param>
		/// <returns>List</returns>
		public static List<T> ToListOrNull<T>(this IEnumerable<T> source)
		{
			return TransformOrNull(source, x => x);
		}

		/// <summary>
		/// Transforms an enumerable source into a List taking advantage of what is known
		/// about the enumerable. A better version of LINQ Select(...).ToList().
		/// </summary>
		/// <typeparam name="TSource">type of the enumerable</typeparam>
		/// <typeparam name="TResponse">type of the List to be returned</typeparam>
		/// <param name="source">source enumerable object</param>
		/// <param name="selector">transformation func</param>
		/// <returns></returns>
		public static List<TResponse> ToListOrNull<TSource, TResponse>(
		  this IEnumerable<TSource> source,
		  Func<TSource, TResponse> selector
		  )
		{
			return TransformOrNull(source, selector);
		}
	}

}
