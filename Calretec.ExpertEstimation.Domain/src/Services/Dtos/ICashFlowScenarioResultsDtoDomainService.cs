using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

/// <summary>
/// Builds cashflow scenario results for reports and other consumers.
/// </summary>
public interface ICashFlowScenarioResultsDtoDomainService
{
    /// <summary>
    /// Convert an entity to a DTO
    /// </summary>
    CalculatedCashFlowScenarioResultDto ToDto(Guid projectId);
}
