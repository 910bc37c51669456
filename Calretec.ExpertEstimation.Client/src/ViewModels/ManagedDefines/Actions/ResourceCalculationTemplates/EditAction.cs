/*
 * Supplies the start-editing ribbon entry for the resource calculation templates view, at index 0
 * of the ResourceCalculationTemplatesEdit group. It uses the owner view id shared by every action
 * in this folder. All editing behaviour lives in ManagedDefinesEditActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.ResourceCalculationTemplates
{
    /// <summary>
    /// Represents action for editing fields specific to the selected managed definition.
    /// </summary>
    [RibbonGroup(RibbonGroup.ResourceCalculationTemplatesEdit, 0)]
    [RibbonOwnerViewId("816975D4-A832-4251-81C4-AE2FDC5334DA")]
    public class EditAction : ManagedDefinesEditActionBase
    {
        /// <summary>
        /// Hands its four dependencies, including the user settings provider, unchanged to the base
        /// constructor.
        /// </summary>
        public EditAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IUserSettingsProvider userSettingsProvider,
            IProductEditionProvider productEditionProvider)
        : base(clientEventBroker, securityProvider, userSettingsProvider, productEditionProvider)
        {
        }
    }
}
