/*
 * Declares the overhead cost schedule code allocation report. Its signature matches the direct
 * schedule service: a nullable code set id, a cost estimate lines flag and formatting settings.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations
{
    using Calretec.ExpertEstimation.Dtos.Formatting;
    using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
    using System;

    public interface IOverheadCostScheduleCodeAllocationsReportFactoryService
    {
        CostScheduleCodeAllocationsReportDto Execute(Guid projectId, Guid? codeSetId, bool showCostEstimateLines,FormattingDto formattingSettings);
    }
}
