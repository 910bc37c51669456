/*
 * Declares lookups by Guid for cost schedule items: the item model, its optional line number, and
 * a resource's description, unit, calculated rate and type. The resource id may be null.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules;

public interface ICostScheduleItemPropertyReferencer
{
    ICostScheduleItemDataModel GetModelById(Guid id);
    int? GetLineNumberForId(Guid id);
    string GetResourceDescriptionForResourceId(Guid? id);
    string? GetResourceUnitForResourceId(Guid? id);
    decimal? GetResourceCalculatedRateForResourceId(Guid? id);
    ResourceType? GetResourceTypeForResourceId(Guid? id);
}
