/*
 * Exposes estimate-mode conversion as a ribbon command for the shared resource owner view.
 * ConvertEstimateModeActionBase does all the work with the operation factory, security and edition
 * providers, event broker and dialog provider it receives here.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    /// <summary>
    /// Value 0 in ResourcesConvertEstimateModeSubGroup; none of the sibling actions uses that
    /// subgroup.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesConvertEstimateModeSubGroup, 0)]
    public class ConvertEstimateModeAction : ConvertEstimateModeActionBase
    {
        /// <summary>
        /// Forwards its five dependencies unchanged and in the same order, keeping no reference of
        /// its own.
        /// </summary>
        public ConvertEstimateModeAction(ConvertEstimateModeOperation.Factory convertEstimateModeOperationFactory,
                                         ISecurityProvider securityProvider,
                                         IClientEventBroker clientEventBroker,
                                         IModalDialogProvider modalDialogProvider,
                                         IProductEditionProvider productEditionProvider)
            : base(convertEstimateModeOperationFactory, securityProvider, clientEventBroker, modalDialogProvider, productEditionProvider)
        {
        }
    }
}
