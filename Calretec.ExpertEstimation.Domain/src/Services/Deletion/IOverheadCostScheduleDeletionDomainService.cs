/*
 * Declares removal of overhead cost schedule items from a project by an array of ids.
 */
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IOverheadCostScheduleDeletionDomainService
{
    RemoveOverheadScheduleItemsResponse RemoveItems(Guid projectId, Guid[] ids);
}
