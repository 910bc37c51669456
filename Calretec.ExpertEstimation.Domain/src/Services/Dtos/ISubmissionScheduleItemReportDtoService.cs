/*
 * Maps direct cost schedule items into submission schedule report rows, combining their
 * calculation results, spread results keyed by Guid, and formatting settings.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface ISubmissionScheduleItemReportDtoService
	{
		/// <summary>
		/// Items and their results arrive as two separate sequences, and the rows come back as an
		/// array.
		/// </summary>
		SubmissionScheduleItemReportDto[] MapSubmissionScheduleItems(IEnumerable<IDirectCostScheduleItem> directCostScheduleItems,
			IEnumerable<IDirectCostScheduleItemCalculationResult> results, IDictionary<Guid, SpreadCalculationItemResultDto> spreadResults,
			FormattingDto formattingSettings);
	}
}
