/*
 * Declares conversion of spread results, held in a dictionary keyed by Guid, into spread
 * calculation item DTOs for a project. The doNotCache flag defaults to false.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface IDirectCostScheduleItemSpreadResultsDtoDomainService
{
    SpreadCalculationItemResultDto[] ToDtos(
        Guid projectId,
        IDictionary<Guid, IDirectCostScheduleItemSpreadResult> spreadResultsByDirectCostScheduleItemId,
        bool doNotCache = false);
}
