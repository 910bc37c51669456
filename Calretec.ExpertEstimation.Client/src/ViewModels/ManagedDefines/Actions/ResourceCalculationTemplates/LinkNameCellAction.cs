/*
 * Supplies the ribbon entry for linking a named spreadsheet cell in the resource calculation
 * templates view, at index 1 of the ResourceCalculationTemplatesSpreadsheet group. Beyond
 * placement it changes the base in two ways: it fixes the final constructor arguments, and it
 * overrides a hook with an empty body. Selecting the cell relies on the dialog provider and the
 * name cell view model factory passed to the base.
 */
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.ResourceCalculationTemplates
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which inserts a LinkNameCell into the spreadsheet.
    /// </summary>
    [RibbonGroup(RibbonGroup.ResourceCalculationTemplatesSpreadsheet, 1)]
    [RibbonOwnerViewId("816975D4-A832-4251-81C4-AE2FDC5334DA")]
    public class LinkNameCellAction : LinkNameCellActionBase
    {
        /// <summary>
        /// Forwards the six received dependencies, then fixes the base's last two parameters to
        /// null and false. Callers cannot supply other values for these in this view.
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
        /// The empty body means no tokenised name cell reference is resolved for the given managed
        /// define here, whatever the base does in this hook. The define is left as it is.
        /// </summary>
        protected override void ResolveTokenisedNameCellReference(ManagedDefineViewModel managedDefine)
        {
            // ignore
        }
    }
}
