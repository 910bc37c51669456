/*
 * Declares a mapper, generic over the cost schedule item type T, that turns cost schedule items
 * and escalation results into escalation item result DTOs for a project. Summarised resource
 * results are supplied in a dictionary keyed by Guid.
 */
using Calretec.ExpertEstimation.Calculations.Results;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Dtos.Analysis.EscalationAnalysis;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface ICostScheduleItemEscalationResultsDtoDomainService<T>
{
    /// <summary>
    /// The escalation results are taken as a plain IEnumerable, not a dictionary.
    /// </summary>
    EscalationScheduleCalculationItemResultDto[] ToDtos(Guid projectId,
        IEnumerable<T> costScheduleItems,
        IEnumerable<IEscalationScheduleItemResult> escalationResultsByCostScheduleItemId,
        Dictionary<Guid, IResourceCalculationResultSummary> summarisedResourceResults);
}
