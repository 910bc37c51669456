/*
 * Supplies the cost-schedule user-defined column conflicts to the shared user-defined columns base
 * view model. `GetContext` rejects a missing decision set, then casts it to the schedule column
 * resolver interface to reach its cost-schedule context. The header text comes from the schedule
 * user-defined columns section description.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.ConflictContexts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Enums;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    public sealed class ScheduleUserDefinedColumnsViewModel : UserDefinedColumnsViewModelBase<CostScheduleConflictResolutionDecisions>
    {
        public ScheduleUserDefinedColumnsViewModel(IClientEventBroker eventBroker)
            : base(eventBroker)
        {
        }

        protected override UserDefinedColumnConflictContext GetContext()
        {
            if (Decision == null)
            {
                // Raised when no decisions have been assigned yet, before any cast is attempted.
                throw new ExpertEstimationException("Unknown conflict resolver");
            }
            // An explicit cast, so decisions that do not implement the interface throw
            // `InvalidCastException` here rather than returning null.
            return ((IResolveScheduleUserDefinedColumnConflicts)Decision).CostScheduleUserDefinedColumnConflictContext;
        }

        protected override string GetHeaderText()
        {
            return ResolutionSection.ScheduleUserDefinedColumns.ToDescription();
        }
    }
}
