/*
 * Declares a report line factory for one direct cost estimate. Given project, schedule and
 * estimate ids, a code set, a calculation result computed beforehand and formatting, it yields
 * code allocation lines.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations
{
    using ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
    using Calretec.ExpertEstimation.Dtos.Formatting;
    using ExpertEstimation.Interfaces.CodeSets;
    using System;
    using System.Collections.Generic;

    public interface IDirectCostEstimateCodeAllocationsReportFactoryService
    {
        IEnumerable<CostEstimateCodeAllocationsReportLineDto> Execute(Guid projectId, ICodeSet codeSet, Guid costScheduleId, Guid costEstimateId, ICostEstimateCalculationResult calculationResult, FormattingDto formatting);
    }
}
