/*
 * Specializes the generic quantities over time screen for direct costs. Rows are the children of
 * the scenario's DirectCosts root activity, each linked to the first item of its direct cost
 * allocations and shown as a DirectCostQuantitiesOverTimeItemViewModel. Data loading, columns,
 * edits and server messages are all handled by the base class.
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
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime
{
    /// <summary>
    /// Quantities over time of the scenario's direct cost activities. The ViewId matches the
    /// RibbonOwnerViewId of the direct quantities over time actions (go to line, fill selection).
    /// </summary>
    [ViewId("0BDFF52D-980A-4D44-8D30-07D70BD16E79")]
    public class DirectCostQuantitiesOverTimeViewModel
        : QuantitiesOverTimeViewModel<DirectCostScheduleItemDataModel, DirectCostQuantitiesOverTimeItemViewModel>
    {
        public DirectCostQuantitiesOverTimeViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICashFlowQueryService cashFlowQueryService, IDirectCostScheduleProvider directCostScheduleProvider,
            CashFlowScenarioModel scenario, IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> updateStrategies)
            : base(clientEventBroker, securityProvider, cashFlowQueryService, directCostScheduleProvider, scenario, "Direct Cost Scheduling", updateStrategies)
        {
        }

        /// <summary>
        /// Selects which root activities PopulateData expands into rows.
        /// </summary>
        protected override ActivityType ActivityType => ActivityType.DirectCosts;

        /// <summary>
        /// The allocation keys are cost schedule item ids, and the base class takes only the first.
        /// An activity with no allocations yields an empty sequence, so it gets no row.
        /// </summary>
        protected override IEnumerable<Guid> GetAllocatedItemIds(ActivityDto activity) =>
            activity.DirectCostAllocations?.Keys ?? (IEnumerable<Guid>)Array.Empty<Guid>();

        /// <summary>
        /// The quantities passed in are already a copy of the activity's, so the row owns them.
        /// </summary>
        protected override DirectCostQuantitiesOverTimeItemViewModel CreateItem(Guid activityId, DirectCostScheduleItemDataModel model,
            IDictionary<DateTime, decimal?> quantities) =>
            new DirectCostQuantitiesOverTimeItemViewModel(activityId, model, quantities);
    }
}
