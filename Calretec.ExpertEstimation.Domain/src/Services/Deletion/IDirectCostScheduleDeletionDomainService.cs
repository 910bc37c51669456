/*
 * Declares removal of direct cost schedule items from a project by an array of ids.
 */
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IDirectCostScheduleDeletionDomainService
{
    RemoveDirectScheduleItemsResponse RemoveItems(Guid projectId, Guid[] ids);
}
