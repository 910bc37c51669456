/*
 * Groups items' non-empty user-column values by column reference, mapping each item id to its
 * value and estimated total; items without values and unknown column ids are skipped.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Helpers
{
	public sealed class DirectCostItemColumnData
	{
		public string ColumnValue { get; }

		public decimal EstimatedTotal { get; }

		public DirectCostItemColumnData(string columnValue, decimal estimatedTotal)
		{
			ColumnValue   = columnValue;
			EstimatedTotal = estimatedTotal;
		}
	}

	public static class DirectCostUserColumnLookupBuilder
	{
		public static IReadOnlyDictionary<string, IReadOnlyDictionary<Guid, DirectCostItemColumnData>> Build<TItem>(
			IReadOnlyCollection<TItem>          items,
			IReadOnlyCollection<IUserColumn>    userColumns,
			IReadOnlyDictionary<Guid, decimal>  estimatedTotals)
			where TItem : IIdentifiable, IReferenceUserDefinedColumns
		{
			var columnIdToReference = userColumns.ToDictionaryWithCapacity(c => c.Id, c => c.Reference);

			var result = new Dictionary<string, IReadOnlyDictionary<Guid, DirectCostItemColumnData>>();

			foreach (var item in items)
			{
				var columnValues = item.UserColumnValues;
				if (columnValues == null) { continue; }

				var itemId = item.Id;
				// An item missing from estimatedTotals gets 0, the decimal default, because the
				// TryGetValue result is ignored.
				estimatedTotals.TryGetValue(itemId, out var estimatedTotal);

				foreach (var kvp in columnValues)
				{
					if (string.IsNullOrEmpty(kvp.Value)) { continue; }
					// Values whose column id is not among userColumns are silently dropped.
					if (!columnIdToReference.TryGetValue(kvp.Key, out var reference)) { continue; }

					if (!result.TryGetValue(reference, out var inner))
					{
						// Inner maps are created on first use, so a reference appears only when
						// some item has a non-empty value for it; a repeated item id overwrites
						// the earlier entry.
						result[reference] = inner = new Dictionary<Guid, DirectCostItemColumnData>();
					}
					((Dictionary<Guid, DirectCostItemColumnData>)inner)[itemId] =
						new DirectCostItemColumnData(kvp.Value, estimatedTotal);
				}
			}

			return result;
		}
	}
}
