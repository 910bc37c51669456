/*
 * Builds the token-to-value map used to resolve tokenised spreadsheet names for one cost schedule
 * item. The constructor stores the identifiers and managed defines. It then fills ValueMap with
 * the fixed keys lineNumber, itemNumber and unit, followed by user-defined reference names mapped
 * to that item's column values.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Services
{
	public abstract class TokenisedNameCellResolutionContextBase
	{
		public Dictionary<string, string> ValueMap { get; }
		public ManagedDefineDto[] ManagedDefines { get; }
		public CostScheduleType CostScheduleType { get; }
		public Guid CostScheduleItemId { get; }
		public Guid ProjectId { get; }
		protected TokenisedNameCellResolutionContextBase(Guid projectId, ManagedDefineDto[] managedDefines, string lineNumber, string itemNumber, string unit, CostScheduleType costScheduleType, Guid costScheduleItemId, Dictionary<Guid, string> userDefinedReferenceById, IDictionary<Guid, string> userDefinedColumnValuesByColumnId)
		{
			ProjectId = projectId;
			CostScheduleType = costScheduleType;
			CostScheduleItemId = costScheduleItemId;

			ValueMap = new Dictionary<string, string>();
			// Null becomes an empty array, so readers can enumerate it without a check.
			ManagedDefines = managedDefines ?? new ManagedDefineDto[0];

			var knownValues = new Dictionary<string, string>
				{
					{ "lineNumber", lineNumber },
					{ "itemNumber", itemNumber },
					{ "unit", unit },
				};

			BuildValueMap(knownValues, userDefinedReferenceById, userDefinedColumnValuesByColumnId);
		}

		private void BuildValueMap(Dictionary<string, string> knownValues, Dictionary<Guid, string> userDefinedReferenceById, IDictionary<Guid, string> userDefinedColumnValuesByColumnId)
		{
			foreach (var kvp in knownValues)
			{
				ValueMap.Add(kvp.Key, kvp.Value);
			}

			// Pairing a name with a value needs both dictionaries, so if either is null or empty
			// only the fixed keys are present.
			if (userDefinedReferenceById.IsNullOrEmpty() || userDefinedColumnValuesByColumnId.IsNullOrEmpty())
			{
				return;
			}

			foreach (var kvp in userDefinedReferenceById)
			{
				// A null name becomes the empty key. ValueMap uses the default ordinal,
				// case-sensitive comparer, so an existing key keeps its first value, while
				// "LineNumber" would still be added beside "lineNumber".
				var key = kvp.Value ?? "";
				if (!ValueMap.ContainsKey(key))
				{
					// A reference with no matching column value is still added, holding whatever
					// GetValueOrDefault returns.
					ValueMap.Add(key, userDefinedColumnValuesByColumnId.GetValueOrDefault(kvp.Key));
				}
			}
		}
	}
}
