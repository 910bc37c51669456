/*
 * Opens the project's global defines screen on the referenced define. NavigateTo publishes one
 * view request for GlobalDefinesViewModel, and the define's name goes with it in a
 * DefineActivationContext, so the opened screen can find the define by name.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition
{
    /// <summary>
    /// A global define: the project's global defines screen, on the define.
    /// </summary>
    public class GlobalDefineNavigationStrategy : IDefineNavigationStrategy<CostEstimateLineViewModel>
    {
        private readonly IClientEventBroker _clientEventBroker;

        public GlobalDefineNavigationStrategy(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        /// <summary>
        /// Global defines always have a screen to open, so this strategy never turns navigation
        /// off.
        /// </summary>
        public bool CanOpenView => true;

        public DefinedValueType DefineType => DefinedValueType.GlobalDefine;

        public void NavigateTo(ReferencedDefineDataModel dto, CostEstimateLineViewModel[] selectedItems, Guid lockScope)
        {
            // The screen is picked by its view model type, not by the lock scope, and only the
            // define's name is handed over.
            _clientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(GlobalDefinesViewModel)) { ActivationContext = new DefineActivationContext(dto.Name) });
        }
    }
}
