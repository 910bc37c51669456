/*
 * Request object that passes its lock scope id to ScopedClientRequestBase. It carries two settable
 * values, a bindable collection of cost estimate line view models and a calculation mode.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests
{
    public class CostEstimateLinesClientRequest : ScopedClientRequestBase
    {
        public CostEstimateLinesClientRequest(Guid lockScope) : base(lockScope)
        {
        }

        /// <summary>
        /// Nothing here creates the collection, so Items is null until some code assigns it.
        /// </summary>
        public BindableCollectionEx<CostEstimateLineViewModel> Items { get; set; }
        public CostEstimateCalculationMode Mode { get; set; }
    }
}
