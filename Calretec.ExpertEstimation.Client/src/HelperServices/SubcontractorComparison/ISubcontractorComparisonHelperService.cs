/*
 * Decides whether a cost schedule item can join a subcontractor comparison, given a comparison id
 * that may be null and the lock state.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;

namespace Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison
{
    public interface ISubcontractorComparisonHelperService : IHelperService
    {
        bool IsItemEligibleForSubcontractorComparison(Guid? comparisonId, bool isLocked, CostScheduleItemDataModel model);
    }
}
