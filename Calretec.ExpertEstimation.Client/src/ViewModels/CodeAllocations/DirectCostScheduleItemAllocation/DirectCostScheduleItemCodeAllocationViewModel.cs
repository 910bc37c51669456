/*
 * Lists each item of the direct cost schedule provider as a row of the code allocation grid for
 * one code set. The base class takes the event broker, security provider and code set id. GetItems
 * is the override that supplies the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation
{
    /// <summary>
    /// The direct cost schedule items for allocation to the codes of a code set, from the direct
    /// cost schedule provider.
    /// </summary>
    [ViewId(ViewIdReference.DirectCostScheduleItemCodeAllocationViewModelViewId)]
    public class DirectCostScheduleItemCodeAllocationViewModel : CodeAllocationViewModelBase<DirectCostScheduleItemForAllocationViewModel>
    {
        /// <summary>
        /// Source of the schedule items. It is read each time GetItems is enumerated.
        /// </summary>
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;

        public DirectCostScheduleItemCodeAllocationViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IDirectCostScheduleProvider directCostScheduleProvider, Guid codeSetId)
            : base(clientEventBroker, securityProvider, codeSetId)
        {
            _directCostScheduleProvider = directCostScheduleProvider;
            DisplayName = "Direct Cost Code Allocation";
        }

        /// <summary>
        /// The query is deferred, so each enumeration reads provider.Items afresh and builds new
        /// row view models; rows match across enumerations only by Id, which is the model's Id.
        /// Passing null leaves every row's Allocations null.
        /// </summary>
        protected override IEnumerable<DirectCostScheduleItemForAllocationViewModel> GetItems() =>
            _directCostScheduleProvider.Items.Select(item => new DirectCostScheduleItemForAllocationViewModel(item, null));
    }
}
