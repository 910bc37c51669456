/*
 * Supplies the save ribbon entry for the resource calculation templates view, at index 2 of the
 * ResourceCalculationTemplatesEdit group after edit (0) and cancel (1). Saving is inherited from
 * ManagedDefinesSaveActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.ResourceCalculationTemplates
{
    /// <summary>
    /// Represents action to save all changes made to the selected managed defines.
    /// </summary>
    [RibbonGroup(RibbonGroup.ResourceCalculationTemplatesEdit, 2)]
    [RibbonOwnerViewId("816975D4-A832-4251-81C4-AE2FDC5334DA")]
    public class SaveAction : ManagedDefinesSaveActionBase
    {
        /// <summary>
        /// Passes the event broker, security provider and edition provider to the base in the order
        /// received.
        /// </summary>
        public SaveAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
