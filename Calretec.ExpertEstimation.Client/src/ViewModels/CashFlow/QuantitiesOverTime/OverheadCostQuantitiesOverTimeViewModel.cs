/*
 * Specializes the generic quantities over time screen for overhead costs. Rows are the children of
 * the scenario's OverheadCosts root activity, each linked to the first item of its overhead cost
 * allocations. The screen has its own ViewId but reuses the direct cost screen's view through
 * UseView, so that one view serves both row types.
 */
using System;
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime
{
    /// <summary>
    /// Quantities over time of the scenario's overhead cost activities (opened by ViewOverheadCostSchedulingAction).
    /// It shares the direct quantities over time view.
    /// </summary>
    [ViewId("EFA817CD-C91F-4194-AE2B-E5F077A408B9")]
    [UseView(typeof(DirectCostQuantitiesOverTimeViewModel))]
    public class OverheadCostQuantitiesOverTimeViewModel
        : QuantitiesOverTimeViewModel<OverheadCostScheduleItemDataModel, OverheadCostQuantitiesOverTimeItemViewModel>
    {
        public OverheadCostQuantitiesOverTimeViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICashFlowQueryService cashFlowQueryService, IOverheadCostScheduleProvider overheadCostScheduleProvider,
            CashFlowScenarioModel scenario, IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> updateStrategies)
            : base(clientEventBroker, securityProvider, cashFlowQueryService, overheadCostScheduleProvider, scenario, "Overhead Cost Scheduling", updateStrategies)
        {
        }

        /// <summary>
        /// Makes PopulateData expand the OverheadCosts root activities rather than the direct ones.
        /// </summary>
        protected override ActivityType ActivityType => ActivityType.OverheadCosts;

        /// <summary>
        /// A missing allocation dictionary gives an empty sequence, which the base class turns into
        /// Guid.Empty and drops, so such activities show no row.
        /// </summary>
        protected override IEnumerable<Guid> GetAllocatedItemIds(ActivityDto activity) =>
            activity.OverheadCostAllocations?.Keys ?? (IEnumerable<Guid>)Array.Empty<Guid>();

        /// <summary>
        /// Builds the row with the activity id that server quantity messages are matched against.
        /// </summary>
        protected override OverheadCostQuantitiesOverTimeItemViewModel CreateItem(Guid activityId, OverheadCostScheduleItemDataModel model,
            IDictionary<DateTime, decimal?> quantities) =>
            new OverheadCostQuantitiesOverTimeItemViewModel(activityId, model, quantities);
    }
}
