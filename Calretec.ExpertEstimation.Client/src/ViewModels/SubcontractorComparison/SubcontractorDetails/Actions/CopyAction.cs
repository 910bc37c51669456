/*
 * Defines a copy command for subcontractor detail rows that adds no behaviour of its own. It fixes
 * the generic copy base to the subcontractor details item view model and clipboard model types,
 * declares ribbon placement and a privilege requirement through attributes, and passes its
 * injected services to the base constructor.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.SubcontractorComparison.SubcontractorDetails;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails.Actions
{
    /// <summary>
    /// These attributes hold the placement metadata: the owning view identifier, the Edit ribbon
    /// group with the value 1, and the privilege type tied to this action.
    /// </summary>
    [RibbonOwnerViewId("9C9CC0B9-5AF1-45DB-952B-7A674ECC39DF")]
    [RibbonGroup(RibbonGroup.Edit, 1)]
    [Privilege(typeof(CopySubcontractorDetailsPrivilege))]
    public sealed class CopyAction : CopyActionBase<SubcontractorDetailsItemViewModel, SubcontractorDetailsClipboardModel>
    {
        /// <summary>
        /// All four dependencies go unchanged to the base constructor. The clipboard context's type
        /// arguments must match the class's generic arguments for this to compile.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker,
               IClipboardContext<SubcontractorDetailsItemViewModel, SubcontractorDetailsClipboardModel> clipboardContext,
               ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
