/*
 * Supplies the start-editing ribbon entry for the independent subcontractor comparison view, at
 * index 0 of the SubcontractorComparisonIndependentEdit group. It shares its owner view id with
 * the other actions in this folder. Editing comes from ManagedDefinesEditActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.SubcontractorComparisonIndependent
{
    /// <summary>
    /// Represents action for editing fields specific to the selected managed definition.
    /// </summary>
    [RibbonGroup(RibbonGroup.SubcontractorComparisonIndependentEdit, 0)]
    [RibbonOwnerViewId("B5070B1F-A215-40C9-B485-F1DE8174DD64")]
    public class EditAction : ManagedDefinesEditActionBase
    {
        /// <summary>
        /// Passes its four dependencies, including the user settings provider, to the base in the
        /// order received.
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
