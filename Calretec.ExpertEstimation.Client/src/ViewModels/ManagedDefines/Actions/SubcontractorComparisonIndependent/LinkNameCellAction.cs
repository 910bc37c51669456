/*
 * Supplies the link-named-cell ribbon entry for the independent subcontractor comparison view, at
 * index 1 of the SubcontractorComparisonIndependentSpreadsheet group. It behaves like the resource
 * calculation templates version. It fixes the base's trailing constructor arguments and turns one
 * base hook into a no-op, and otherwise inherits everything from LinkNameCellActionBase.
 */
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.SubcontractorComparisonIndependent
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which inserts a LinkNameCell into the spreadsheet.
    /// </summary>
    [RibbonGroup(RibbonGroup.SubcontractorComparisonIndependentSpreadsheet, 1)]
    [RibbonOwnerViewId("B5070B1F-A215-40C9-B485-F1DE8174DD64")]
    public class LinkNameCellAction : LinkNameCellActionBase
    {
        /// <summary>
        /// Forwards the six dependencies, then always supplies null and false for the base's last
        /// two parameters. These values cannot be changed from outside.
        /// </summary>
        public LinkNameCellAction(
            IModalDialogProvider modalDialogProvider,
            IProjectAttachmentsProvider projectAttachmentProvider,
            SelectSpreadsheetNameCellViewModel.Factory selectSpreadSheetNameCellViewModelFactory,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker)
            : base(modalDialogProvider, projectAttachmentProvider, selectSpreadSheetNameCellViewModelFactory, securityProvider, productEditionProvider, clientEventBroker, null, false)
        {
        }

        /// <summary>
        /// Left empty, so no tokenised name cell reference is resolved for the managed define in
        /// this view.
        /// </summary>
        protected override void ResolveTokenisedNameCellReference(ManagedDefineViewModel managedDefine)
        {
            // ignore
        }
    }
}
