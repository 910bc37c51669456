/*
 * Declares building cost estimate line summary DTOs for one resource from that resource's
 * calculation result.
 */
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface IGroupResourceLineSummaryDtoDomainService
{
    /// <summary>
    /// Convert entity to detailed dto
    /// </summary>
    CostEstimateLineSummaryDto[] ToDtos(IResource resource, IResourceCalculationResult result);
}
