/*
 * Quotation comparison variant of the named cell linking action. It relies on
 * LinkNameCellActionBase for everything except tokenised reference resolution, which it overrides
 * with an empty method.
 */
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.QuotationComparison;

[RibbonOwnerViewId("883B6510-FA24-4F83-A2C4-8458BDE6C314")]
[RibbonGroup(RibbonGroup.QuotationComparisonDefinesNamedCells, 1)]
public class LinkNameCellAction : LinkNameCellActionBase
{
    /// <summary>
    /// Takes no tokenised resolution service. It passes null and false to the base, where the
    /// overhead cost variant passes a service and true.
    /// </summary>
    public LinkNameCellAction(
        IModalDialogProvider modalDialogProvider,
        IProjectAttachmentsProvider projectAttachmentProvider,
        SelectSpreadsheetNameCellViewModel.Factory selectSpreadSheetNameCellViewModelFactory,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider,
        IClientEventBroker clientEventBroker) : base(
        modalDialogProvider,
        projectAttachmentProvider,
        selectSpreadSheetNameCellViewModelFactory,
        securityProvider,
        productEditionProvider,
        clientEventBroker,
        null,
        false)
    {
    }

    /// <summary>
    /// Because the body is empty, no resolution context is built and ResolveNamedCells is never
    /// called from here.
    /// </summary>
    protected override void ResolveTokenisedNameCellReference(ManagedDefineViewModel managedDefine)
    {
        // calculate estimate columns are not supported in quotation comparisons
    }
}
