/*
 * Supplies the remove-define ribbon entry for the resource calculation templates view. It sits at
 * index 1 of the ResourceCalculationTemplatesActions group, under the folder's shared owner view
 * id. Removal itself is inherited from RemoveDefineActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.ResourceCalculationTemplates
{
    /// <summary>
    /// Represents action to remove editing define from the quote spreadsheets.
    /// </summary>
    [RibbonGroup(RibbonGroup.ResourceCalculationTemplatesActions, 1)]
    [RibbonOwnerViewId("816975D4-A832-4251-81C4-AE2FDC5334DA")]
    public class RemoveDefineAction : RemoveDefineActionBase
    {
        /// <summary>
        /// Takes only the three common dependencies and gives them to the base unchanged.
        /// </summary>
        public RemoveDefineAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
