/*
 * Maps a code set's code allocation value into item summary report rows, using resource results
 * keyed by id, resource ids keyed by name, and formatting settings.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Interfaces;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports
{
	public interface ICodesForCodeSetItemSummaryReportDtoDomainService
	{
		/// <summary>
		/// The project id and the code set id are passed as separate Guids.
		/// </summary>
		IEnumerable<CodeForCodeSetItemSummaryReportDto> MapCodes(Guid projectId, ICodeSetCodeAllocationValue codeSetCodeAllocationValue,
			IDictionary<Guid, IResourceCalculationResult> resourceResults, IDictionary<string, Guid> resourceIdsByName, Guid codeSetId,
			FormattingDto formattingSettings);
	}
}
