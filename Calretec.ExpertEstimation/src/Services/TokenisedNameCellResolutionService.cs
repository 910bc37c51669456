/*
 * Rewrites each managed define's spreadsheet named reference from its tokenised form, filling
 * tokens from the context's ValueMap, and reports whether any define changed. Defines are changed
 * in place.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Services
{
	public class TokenisedNameCellResolutionService : ITokenisedNameCellResolutionService
	{
		/// <inheritdoc cref="ITokenisedNameCellResolutionService.ResolveNamedCells"/>
		public bool ResolveNamedCells(TokenisedNameCellResolutionContextBase context)
		{
			// With nothing to resolve or nothing to resolve with, this returns false without
			// touching the defines.
			if (context is null || context.ManagedDefines.IsNullOrEmpty() || context.ValueMap.IsNullOrEmpty())
			{
				return false;
			}

			var updatedValues = false;

			context?.ManagedDefines?.Where(i => i.TokenisedSpreadsheetNamedReference.IsNotNullOrWhiteSpace())
				.ForEach(md =>
				{
					var resolvedValue = md.TokenisedSpreadsheetNamedReference.ParseFormattedText(context.ValueMap, key => $"{{{key}}}", false);
					// Comparison ignores case under the current culture, so a name differing only
					// in case is left alone.
					if (md.SpreadsheetNamedReference.IsNullOrWhiteSpace() || !md.SpreadsheetNamedReference.Equals(resolvedValue, StringComparison.CurrentCultureIgnoreCase))
					{
						// An empty resolution falls back to the tokenised text rather than
						// clearing the name.
						md.SpreadsheetNamedReference = resolvedValue.IsNullOrEmpty() ? md.TokenisedSpreadsheetNamedReference : resolvedValue;
						updatedValues = true;
					}
				});

			return updatedValues;
		}
	}
}
