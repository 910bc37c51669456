using Calretec.ExpertEstimation.Dtos.Analysis.EscalationAnalysis;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

/// <summary>
/// Builds escalation results for a project.
/// </summary>
public interface IEscalationResultsDtoDomainService
{
    /// <summary>
    /// Convert an entity to a DTO
    /// </summary>
    EscalationScheduleCalculationResultDto ToDto(Guid projectId);
}
