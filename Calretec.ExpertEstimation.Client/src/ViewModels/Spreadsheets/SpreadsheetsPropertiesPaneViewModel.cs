using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.HelperServices.Spreadsheets;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.Commands;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets
{
    /// <summary>
    /// The properties pane of the spreadsheets screen: one row per project element (global define,
    /// base resource rate, managed define ...) linked to a named cell of the selected spreadsheets,
    /// with the element's value, the cell's value and whether they differ (needs a sync). The rows
    /// come from the spreadsheet link item loader. The rows selected in its grid are handed to its
    /// Sync and Substitute commands, which read the rows again once they have run.
    /// </summary>
    [ViewId("CB010653-940E-4932-AE07-F9A7263A8F87")]
    public class SpreadsheetsPropertiesPaneViewModel : PropertiesViewModelBase<SpreadsheetItemViewModel>
    {
        public delegate SpreadsheetsPropertiesPaneViewModel Factory(Guid lockScope);

        private readonly ISpreadsheetLinkItemLoader _linkItemLoader;

        public SpreadsheetsPropertiesPaneViewModel(Guid lockScope, IClientEventBroker clientEventBroker,
            ISpreadsheetLinkItemLoader linkItemLoader = null,
            SyncElementLinkedToSpreadsheetDefineCommand.Factory syncCommandFactory = null,
            SubstituteSpreadsheetsCommand.Factory substituteCommandFactory = null)
            : base(lockScope, clientEventBroker)
        {
            _linkItemLoader = linkItemLoader;
            LinkItems = new BindableCollectionEx<SpreadsheetPropertiesItemBaseViewModel>();
            SyncCommand = syncCommandFactory?.Invoke(SignalRefresh);
            SubstituteCommand = substituteCommandFactory?.Invoke(SignalRefresh);
            SelectedLinkItems.CollectionChanged += (_, _) =>
            {
                SyncCommand?.SetSelectedItems(SelectedLinkItems.ToArray());
                SubstituteCommand?.SetSelectedItems(SelectedLinkItems.ToArray());
            };
        }

        /// <summary>
        /// Sets the selected elements to their named cells' values.
        /// </summary>
        public SyncElementLinkedToSpreadsheetDefineCommand SyncCommand { get; }

        /// <summary>
        /// Links the selected elements to another spreadsheet, chosen in its dialog.
        /// </summary>
        public SubstituteSpreadsheetsCommand SubstituteCommand { get; }

        /// <summary>
        /// The rows selected in the grid (its SelectedItems).
        /// </summary>
        public BindableCollectionEx<SpreadsheetPropertiesItemBaseViewModel> SelectedLinkItems { get; } = new BindableCollectionEx<SpreadsheetPropertiesItemBaseViewModel>(false);

        public override IList<Guid> Ids => Items.Select(i => i.Id).ToList();

        /// <summary>
        /// The linked elements of the selected spreadsheets.
        /// </summary>
        public BindableCollectionEx<SpreadsheetPropertiesItemBaseViewModel> LinkItems { get; }

        /// <summary>
        /// The linked elements whose value differs from their named cell's.
        /// </summary>
        public int RequiresSyncCount => LinkItems.Count(item => item.RequiresSync);

        protected override void RefreshData()
        {
            var spreadsheetIds = Ids;
            var linkItems = spreadsheetIds.Count == 0 || _linkItemLoader == null
                ? new SpreadsheetPropertiesItemBaseViewModel[0]
                : _linkItemLoader.CreateLinkItemsForSpreadsheets(spreadsheetIds).ToArray();
            LinkItems.ReplaceWith(linkItems);
            NotifyOfPropertyChange(nameof(RequiresSyncCount));
        }
    }
}
