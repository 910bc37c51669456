/*
 * Keeps a grid of spreadsheet rows in step with the project attachments provider. PopulateData
 * rebuilds the rows from the provider, keeps only those in _shownSpreadsheetIds and sorts them by
 * name. It runs again on each added, removed or defines-updated message and on each view request.
 * Each rebuild sets FocusedItem, which publishes a selection message tagged with the view's lock
 * scope. The properties pane and the clipboard context get that same lock scope at construction
 * and again in SetLockScope. EditSpreadsheet passes the focused row's id to the edit screen.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ManagedDefines;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets
{
    /// <summary>
    /// The spreadsheets attached to the open project, read from the project attachments provider
    /// and read again when spreadsheets are added, removed or their named cells change. Opened
    /// (or, when open, brought forward) by ViewSpreadsheetsClientRequest, it shows only the
    /// spreadsheets the request names (all of them when it names none). Its properties pane shows
    /// what the selected spreadsheets' named cells are linked to.
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.ProjectDataGroup), "Spreadsheets", 30, "SS", "Open the spreadsheets of the project.")]
    [ViewId("B75687F7-32FE-4F58-967D-E882D6C46AC7")]
    public class SpreadsheetsViewModel : ViewModel, IAmASingleInstance, ISupportPropertiesPane,
        IHandle<ViewSpreadsheetsClientRequest>,
        IHandle<SpreadsheetAddedClientMessage>,
        IHandle<SpreadsheetRemovedClientMessage>,
        IHandle<SpreadsheetDefinesUpdateClientMessage>,
        IHandle<ShowPropertiesPaneClientRequest>
    {
        private readonly IProjectAttachmentsProvider _projectAttachmentsProvider;
        /// <summary>
        /// An empty array means no filter. It is never null, because both places that assign it
        /// fall back to Array.Empty.
        /// </summary>
        private Guid[] _shownSpreadsheetIds;
        private SpreadsheetItemViewModel _focusedItem;

        public SpreadsheetsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProjectAttachmentsProvider projectAttachmentsProvider,
            Guid[] spreadsheetIds = null,
            SpreadsheetsPropertiesPaneViewModel.Factory propertiesViewModelFactory = null,
            IClipboardContext<SpreadsheetItemViewModel, SpreadsheetsClipboardModel> clipboardContext = null)
            : base(clientEventBroker, securityProvider)
        {
            _projectAttachmentsProvider = projectAttachmentsProvider;
            // A null argument becomes an empty array, so the Length test in PopulateData reads it
            // as "show all" instead of throwing.
            _shownSpreadsheetIds = spreadsheetIds ?? Array.Empty<Guid>();
            DisplayName = "Spreadsheets";
            Items = new BindableCollectionEx<SpreadsheetItemViewModel>();
            // The factory is optional. Without it SpreadsheetsPropertiesViewModel stays null,
            // which is why every use of it is null-conditional.
            SpreadsheetsPropertiesViewModel = propertiesViewModelFactory?.Invoke(LockScope);
            ClipboardContext = clipboardContext;
            // Puts the clipboard under this view's lock scope from the start; SetLockScope repeats
            // this whenever the scope changes.
            ClipboardContext?.SetLockScope(LockScope);
        }

        public BindableCollectionEx<SpreadsheetItemViewModel> Items { get; }

        /// <summary>
        /// The spreadsheets the screen is limited to; empty when it shows all of them.
        /// </summary>
        public Guid[] ShownSpreadsheetIds => _shownSpreadsheetIds;

        /// <summary>
        /// The clipboard of the grid, shared with the copy action of the screen's ribbon.
        /// </summary>
        public IClipboardContext<SpreadsheetItemViewModel, SpreadsheetsClipboardModel> ClipboardContext { get; }

        public SpreadsheetsPropertiesPaneViewModel SpreadsheetsPropertiesViewModel { get; }

        public IPropertiesPaneViewModel PropertiesViewModel => SpreadsheetsPropertiesViewModel;

        public SpreadsheetItemViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                // Publishes on every set, even when the same item is assigned again. The selection
                // is a one-element array, or empty when value is null, and AllItems carries the
                // whole visible list.
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<SpreadsheetItemViewModel>(LockScope,
                    value == null ? Array.Empty<SpreadsheetItemViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void SetLockScope(Guid lockScope)
        {
            // The base, the properties pane and the clipboard context must all move to the new
            // scope together; skipping one would leave it publishing or listening under the old
            // scope.
            base.SetLockScope(lockScope);
            SpreadsheetsPropertiesViewModel?.SetLockScope(lockScope);
            ClipboardContext?.SetLockScope(lockScope);
        }

        public override void PopulateData()
        {
            // The focused id is read before Items is replaced, because every row is rebuilt as a
            // new object and the old reference will no longer be in the list.
            var focusedId = _focusedItem?.Id;
            // A null list from the provider is treated as empty, which yields no rows.
            var spreadsheets = _projectAttachmentsProvider.Spreadsheets ?? Enumerable.Empty<Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectAttachments.SpreadsheetDataModel>();
            // Example: with shown ids {A}, and spreadsheet A named "Zeta" and B named "Alpha",
            // only Zeta appears. With no ids, both appear, ordered Alpha then Zeta.
            Items.ReplaceWith(spreadsheets
                .Where(spreadsheet => _shownSpreadsheetIds.Length == 0 || _shownSpreadsheetIds.Contains(spreadsheet.Id))
                .OrderBy(spreadsheet => spreadsheet.Name)
                .Select(spreadsheet => new SpreadsheetItemViewModel(spreadsheet))
                .ToArray());
            // The previously focused spreadsheet is kept when it is still shown. Otherwise focus
            // goes to the first row, or to null for an empty grid, which publishes an empty
            // selection.
            FocusedItem = Items.FirstOrDefault(item => item.Id == focusedId) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        /// <summary>
        /// Limits the open screen to the requested spreadsheets (all when none are named) and
        /// brings it forward.
        /// </summary>
        public void Handle(ViewSpreadsheetsClientRequest message)
        {
            message.IsHandled = true;
            // A request naming no spreadsheets clears the filter, so the screen shows all of them.
            _shownSpreadsheetIds = message.SpreadsheetIds ?? Array.Empty<Guid>();
            NotifyOfPropertyChange(nameof(ShownSpreadsheetIds));
            // The rows are rebuilt with the new filter before the view is brought forward, so it
            // never shows the previous subset.
            PopulateData();
            // UtiliseExistingView makes the request reuse the open instance of this view type
            // instead of opening another.
            ClientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(SpreadsheetsViewModel)) { UtiliseExistingView = true }, false);
        }

        /// <summary>
        /// Opens the focused spreadsheet for editing.
        /// </summary>
        public void EditSpreadsheet()
        {
            // With an empty grid nothing is focused, so no edit screen opens.
            if (FocusedItem == null)
            {
                return;
            }

            ClientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(EditSpreadsheet.EditSpreadsheetViewModel),
                new ViewRequestParameter("spreadsheetId", FocusedItem.Id)));
        }

        public void Handle(ShowPropertiesPaneClientRequest message)
        {
            // The request is marked handled even when no properties pane was supplied.
            SpreadsheetsPropertiesViewModel?.DisplayPropertiesPane();
            message.IsHandled = true;
        }

        /// <summary>
        /// Each of these three messages triggers a full rebuild, whichever spreadsheet changed.
        /// </summary>
        public void Handle(SpreadsheetAddedClientMessage message) => PopulateData();

        public void Handle(SpreadsheetRemovedClientMessage message) => PopulateData();

        public void Handle(SpreadsheetDefinesUpdateClientMessage message) => PopulateData();

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            // The pane is disposed only when the view closes, so a view that is merely deactivated
            // keeps its pane.
            if (close)
            {
                SpreadsheetsPropertiesViewModel?.Dispose();
            }
        }
    }
}
