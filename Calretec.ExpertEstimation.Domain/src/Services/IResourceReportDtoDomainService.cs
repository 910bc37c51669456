/*
 * Declares conversion of a project's resources and their calculation results into an array of
 * ResourceForReportDto, using a caller-supplied ResourceUsageCalculator. The formatting settings
 * and code set id are optional and default to null.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IResourceReportDtoDomainService
    {
        ResourceForReportDto[] CreateDtos(Guid projectId, IEnumerable<IResource> resources, IEnumerable<IResourceCalculationResult> results, ResourceUsageCalculator resourceUsageCalculator, FormattingDto formattingSettings = null, Guid? codeSetId = null);
    }
}
