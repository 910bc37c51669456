using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Cashflow;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

/// <summary>
/// Deletes cashflow scenarios and activities, including activities tied to schedule items or codes.
/// </summary>
public interface ICashFlowDeletionDomainService
{
    /// <summary>
    /// Delete cashflow scenarios
    /// </summary>
    DeleteScenariosResponse DeleteScenarios(Guid projectId, List<Guid> ids);

    /// <summary>
    /// Delete cashflow activity
    /// </summary>
    ReinsertActivityDto[] DeleteActivities(Guid projectId, Guid scenarioId, List<Guid> activityIds, bool deleteEmptyParents);

    /// <summary>
    /// Remove correct cashflow activities for cost schedule items
    /// </summary>
    void DeleteActivitiesForCostScheduleItems(Guid projectId, IEnumerable<ICostScheduleItem> costScheduleItems);

    /// <summary>
    /// Remove the correct cashflow activities for the codes
    /// </summary>
    void DeleteActivitiesForCodes(Guid projectId, Guid codeSetId, IEnumerable<ICode> codes);
}
