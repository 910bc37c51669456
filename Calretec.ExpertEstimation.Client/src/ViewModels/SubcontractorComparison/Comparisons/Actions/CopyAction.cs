/*
 * Provides the copy command for subcontractor comparison items by binding the shared copy base
 * class to comparison item view models and the subcontractor comparison clipboard model. The class
 * adds no logic of its own, so all copy behaviour comes from the base class.
 */
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.SubcontractorComparison.Comparisons;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.Comparisons.Actions
{
    /// <summary>
    /// These attributes tie the action to the copy-comparison privilege and to a ribbon group at
    /// position 0 under the given owner view id.
    /// </summary>
    [Privilege(typeof(CopySubcontractorComparisonPrivilege))]
    [RibbonGroup(RibbonGroup.RibbonGroupHomePageCopyPasteGroup, 0)]
    [RibbonOwnerViewId("58C2612E-66CF-4FD9-9311-90CB56289AA5")]
    public sealed class CopyAction : CopyActionBase<ComparisonsItemViewModel, SubcontractorComparisonClipboardModel>
    {
        /// <summary>
        /// Forwards all four dependencies to the base unchanged; the clipboard context must use the
        /// same two type arguments as the class.
        /// </summary>
        public CopyAction(
            IClientEventBroker clientEventBroker,
            IClipboardContext<ComparisonsItemViewModel, SubcontractorComparisonClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
