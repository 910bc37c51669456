/*
 * Declares a spreadsheet copy command that adds no logic of its own: all behaviour comes from
 * CopyActionBase, closed over SpreadsheetItemViewModel items and SpreadsheetsClipboardModel
 * clipboard data, while the attributes on the class carry its privilege and ribbon placement.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Spreadsheets.Spreadsheets;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.Actions
{
    /// <summary>
    /// The privilege attribute names CopySpreadsheetsPrivilege; the ribbon attributes give the
    /// caption, tooltip, large glyph, slot 1 in the Publish group, owning view id and key tip "C".
    /// </summary>
    [Privilege(typeof(CopySpreadsheetsPrivilege))]
    [RibbonCaption("Copy")]
    [RibbonToolTip("Copy the selected cells to the clipboard.")]
    [RibbonGlyph("Copy", IconSize.Large)]
    [RibbonGroup(RibbonGroup.Publish, 1)]
    [RibbonOwnerViewId("B75687F7-32FE-4F58-967D-E882D6C46AC7")]
    [RibbonKeyTip("C")]
    public class CopyAction : CopyActionBase<SpreadsheetItemViewModel, SpreadsheetsClipboardModel>
    {
        /// <summary>
        /// Forwards all four dependencies to the base constructor unchanged and in the same order,
        /// storing nothing itself.
        /// </summary>
        public CopyAction(
            IClientEventBroker clientEventBroker,
            IClipboardContext<SpreadsheetItemViewModel, SpreadsheetsClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
