/*
 * Declares a resource code allocation report built from a project id, a nullable code set id and
 * formatting settings, with no cost estimate lines flag.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations
{
    using System;
    using Calretec.ExpertEstimation.Dtos.Formatting;
    using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;

    public interface IResourceCodeAllocationsReportFactoryService
    {
        ResourceCodeAllocationsReportDto Execute(Guid projectId, Guid? codeSetId, FormattingDto formattingSettings);
    }
}
