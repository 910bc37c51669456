/*
 * Declares the overhead counterpart of the direct cost estimate line factory. Its signature is
 * identical, so callers can pick either implementation and pass the same arguments.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations
{
    using ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Dtos.Formatting;
    using ExpertEstimation.Interfaces.CodeSets;
    using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
    using System;
    using System.Collections.Generic;

    public interface IOverheadCostEstimateCodeAllocationsReportFactoryService
    {
        IEnumerable<CostEstimateCodeAllocationsReportLineDto> Execute(Guid projectId, ICodeSet codeSet, Guid costScheduleId, Guid costEstimateId, ICostEstimateCalculationResult calculationResult, FormattingDto formatting);
    }
}
