/*
 * Declares mapping of used matrix items, given as MatrixItemIdentifier values, into
 * MatrixItemReportDto objects for a project. The caller supplies the ResourceUsageCalculator, a
 * Guid-keyed IResource lookup and the formatting settings.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IMatrixItemReportDtoDomainService
    {
        IEnumerable<MatrixItemReportDto> MapUsedMatrixItems(Guid projectId, IEnumerable<MatrixItemIdentifier> matrixIdetIdentifiers, ResourceUsageCalculator resourceUsageCalculator, IDictionary<Guid, IResource> resourceLookups, FormattingDto formattingSettings);
    }
}
