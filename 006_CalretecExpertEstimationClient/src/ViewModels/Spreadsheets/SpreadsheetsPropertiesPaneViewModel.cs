using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.HelperServices.Spreadsheets;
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
    /// come from the spreadsheet link item loader.
    /// </summary>
    [ViewId("CB010653-940E-4932-AE07-F9A7263A8F87")]
    public class SpreadsheetsPropertiesPaneViewModel : PropertiesViewModelBase<SpreadsheetItemViewModel>
    {
        public delegate SpreadsheetsPropertiesPaneViewModel Factory(Guid lockScope);

        private readonly ISpreadsheetLinkItemLoader _linkItemLoader;

        public SpreadsheetsPropertiesPaneViewModel(Guid lockScope, IClientEventBroker clientEventBroker,
            ISpreadsheetLinkItemLoader linkItemLoader = null)
            : base(lockScope, clientEventBroker)
        {
            _linkItemLoader = linkItemLoader;
            LinkItems = new BindableCollectionEx<SpreadsheetPropertiesItemBaseViewModel>();
        }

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
