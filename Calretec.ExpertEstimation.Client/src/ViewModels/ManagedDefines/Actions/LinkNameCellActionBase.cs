/*
 * Lets the user link one selected managed define to a spreadsheet named cell. Selection and
 * edit-mode checks come from ManagedDefinesEditModeActionBase. OnExecute builds the pick dialog
 * from the subclass's known variables and shows it modally. It then writes the chosen cell's
 * spreadsheet id, name and value onto the define. When tokenised resolution is on, the subclass
 * hook ResolveTokenisedNameCellReference runs next and can call ResolveNamedCells to replace that
 * link with the cell resolved for the current item.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Services;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions
{
    /// <summary>
    /// Links the selected define to a named cell the user picks in a dialog. Where the screen
    /// resolves tokenised names (cost schedule items), the name is kept in tokenised form and
    /// resolved again for the current item through ResolveTokenisedNameCellReference.
    /// </summary>
    public abstract class LinkNameCellActionBase : ManagedDefinesEditModeActionBase
    {
        /// <summary>
        /// Token names for subclasses to wrap with BraceEncapsulate; for example
        /// BraceEncapsulate(LineNumber) gives "{LineNumber}".
        /// </summary>
        protected const string LineNumber = "LineNumber";
        protected const string ItemNumber = "ItemNumber";
        protected const string Unit = "Unit";

        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly IProjectAttachmentsProvider _projectAttachmentsProvider;
        private readonly SelectSpreadsheetNameCellViewModel.Factory _selectSpreadsheetNameCellViewModelFactory;
        private readonly ITokenisedNameCellResolutionService _tokenisedNameCellResolutionService;
        private readonly bool _resolvesTokenisedNames;

        protected LinkNameCellActionBase(IModalDialogProvider modalDialogProvider,
            IProjectAttachmentsProvider projectAttachmentsProvider,
            SelectSpreadsheetNameCellViewModel.Factory selectSpreadsheetNameCellViewModelFactory,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker,
            ITokenisedNameCellResolutionService tokenisedNameCellResolutionService,
            bool resolvesTokenisedNames)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            _modalDialogProvider = modalDialogProvider;
            _projectAttachmentsProvider = projectAttachmentsProvider;
            _selectSpreadsheetNameCellViewModelFactory = selectSpreadsheetNameCellViewModelFactory;
            _tokenisedNameCellResolutionService = tokenisedNameCellResolutionService;
            // Tokenised handling is on only when the flag is set and a service is given. With a
            // null service no tokenised reference is stored on the link and the subclass hook is
            // never called, whatever the flag says.
            _resolvesTokenisedNames = resolvesTokenisedNames && tokenisedNameCellResolutionService != null;
        }

        /// <summary>
        /// Keeps every reason from the edit-mode base, such as an empty selection, and adds one for
        /// a multi-row selection. OnExecute only ever links the first selected define.
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (SelectedItems.Length > 1)
                {
                    yield return "Select a single managed define to link.";
                }
            }
        }

        /// <summary>
        /// The values the tokens of a name cell stand for ("{LineNumber}" to the item's line
        /// number, ...); none by default.
        /// </summary>
        public virtual Dictionary<string, string> GetKnownVariables() => new Dictionary<string, string>();

        /// <summary>
        /// Called by OnExecute only when tokenised resolution is on, after the define has been
        /// linked to the picked cell with its tokenised reference.
        /// </summary>
        protected abstract void ResolveTokenisedNameCellReference(ManagedDefineViewModel managedDefine);

        /// <summary>
        /// For example, BraceEncapsulate("Unit") returns "{Unit}".
        /// </summary>
        protected static string BraceEncapsulate(string name) => "{" + name + "}";

        public override void OnExecute()
        {
            // FirstOrDefault covers an empty selection by returning null, so the action then does
            // nothing.
            var managedDefine = SelectedItems.FirstOrDefault();
            if (managedDefine == null)
            {
                return;
            }

            // GetKnownVariables is called on every run, so the dialog gets variables read at
            // execution time rather than at construction.
            var dialog = _selectSpreadsheetNameCellViewModelFactory(GetKnownVariables());
            // ShowModal yields a nullable bool. Only an explicit true together with a picked cell
            // goes on, so a dialog that is cancelled or closed (false or null) leaves the define
            // unchanged.
            if (_modalDialogProvider.ShowModal(dialog) != true || dialog.SelectedNamedCell == null)
            {
                return;
            }

            var namedCell = dialog.SelectedNamedCell;
            // The tokenised reference is passed only when tokenised resolution is on, otherwise
            // null. The cell's value is stored both in the link and on Value.
            managedDefine.LinkToSpreadsheet(namedCell.ParentId, namedCell.Name,
                _resolvesTokenisedNames ? dialog.TokenisedNamedReference : null, namedCell.Value);
            managedDefine.Value = namedCell.Value;

            // Runs after linking so the hook starts from the tokenised reference just stored.
            if (_resolvesTokenisedNames)
            {
                ResolveTokenisedNameCellReference(managedDefine);
            }
        }

        /// <summary>
        /// Resolves the define's tokenised name for the context's item and takes the resolved
        /// cell's name and value.
        /// </summary>
        protected void ResolveNamedCells(ManagedDefineViewModel managedDefine, TokenisedNameCellResolutionContextBase context)
        {
            // If there is no service or resolution fails, the user gets a warning and the define
            // is left as it was.
            if (_tokenisedNameCellResolutionService == null || !_tokenisedNameCellResolutionService.ResolveNamedCells(context))
            {
                Alert.OfWarning("Link Named Cell", $"The named cell of '{managedDefine.Name}' could not be resolved for this item.");
                return;
            }

            // Picks the resolved entry with the same OrderNumber, else the first one. For example,
            // with entries ordered 1 and 2 and the define at 2, entry 2 is used; if no entry has
            // 2, entry 1 is used. An empty list returns with no change.
            var resolved = context.ManagedDefines.FirstOrDefault(d => d.OrderNumber == managedDefine.OrderNumber) ?? context.ManagedDefines.FirstOrDefault();
            if (resolved == null)
            {
                return;
            }

            // The spreadsheet is looked up only to decide below whether the resolved value is
            // taken.
            var spreadsheet = _projectAttachmentsProvider.GetSpreadsheet(resolved.SpreadsheetId);
            managedDefine.LinkToSpreadsheet(resolved.SpreadsheetId, resolved.SpreadsheetNamedReference,
                resolved.TokenisedSpreadsheetNamedReference, resolved.SpreadsheetValue);
            // The link is always replaced. Value is overwritten only when the resolved cell has a
            // value and GetSpreadsheet found the spreadsheet; otherwise the define keeps its
            // previous Value.
            if (resolved.SpreadsheetValue.HasValue && spreadsheet != null)
            {
                managedDefine.Value = resolved.SpreadsheetValue.Value;
            }
        }
    }
}
