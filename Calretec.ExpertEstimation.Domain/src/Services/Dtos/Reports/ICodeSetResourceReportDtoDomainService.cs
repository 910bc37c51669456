/*
 * Maps a code set, its allocation result, the resources and their calculation results into a
 * sequence of CodeForCodeSetResourcesReportDto for the code set resources report.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports
{
	public interface ICodeSetResourceReportDtoDomainService
	{
		IEnumerable<CodeForCodeSetResourcesReportDto> MapCodeSetResourcesReport(ICodeSet codeSet,
			ICodeSetAllocationResult codeSetAllocationResult, IEnumerable<IUpdatableResource> resources,
			IEnumerable<IResourceCalculationResult> resourceResults);
	}
}
