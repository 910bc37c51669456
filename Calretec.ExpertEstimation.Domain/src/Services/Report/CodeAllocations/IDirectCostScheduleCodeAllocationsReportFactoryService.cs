/*
 * Declares a schedule-level code allocation report for direct costs. The code set id is nullable,
 * and a flag says whether cost estimate lines are shown.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations
{
    using Calretec.ExpertEstimation.Dtos.Formatting;
    using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
    using System;

    public interface IDirectCostScheduleCodeAllocationsReportFactoryService
    {
        CostScheduleCodeAllocationsReportDto Execute(Guid projectId, Guid? codeSetId, bool showCostEstimateLines, FormattingDto formattingSettings);
    }
}
