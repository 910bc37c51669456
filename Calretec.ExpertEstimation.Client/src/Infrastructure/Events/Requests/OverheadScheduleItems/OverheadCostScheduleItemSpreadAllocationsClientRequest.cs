/*
 * Scoped request whose scope id goes to the base class. Items, a bindable collection of spread
 * allocation item view models, has a public setter and is null until assigned.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.OverheadScheduleItems
{
    public class OverheadCostScheduleItemSpreadAllocationsClientRequest : ScopedClientRequestBase
    {
        public OverheadCostScheduleItemSpreadAllocationsClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public BindableCollectionEx<SpreadAllocationItemViewModel> Items { get; set; }
    }
}
