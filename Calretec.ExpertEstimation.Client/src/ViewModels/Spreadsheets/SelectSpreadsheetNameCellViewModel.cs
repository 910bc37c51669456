using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectAttachments;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets
{
    /// <summary>
    /// Dialog in which the user picks a named cell of a project spreadsheet to link a managed
    /// define to. The known variables ("{LineNumber}" to its value, ...) let the chosen name be
    /// kept in tokenised form, so it can be resolved again for other schedule items.
    /// </summary>
    public class SelectSpreadsheetNameCellViewModel : PopupViewModel
    {
        public delegate SelectSpreadsheetNameCellViewModel Factory(Dictionary<string, string> knownVariables);

        private readonly IReadOnlyDictionary<string, string> _knownVariables;
        private SpreadsheetDataModel _selectedSpreadsheet;
        private NamedCellDataModel _selectedNamedCell;

        public SelectSpreadsheetNameCellViewModel(IProjectAttachmentsProvider projectAttachmentsProvider, Dictionary<string, string> knownVariables, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)

            : base(clientEventBroker, securityProvider)

        {
            _knownVariables = knownVariables ?? new Dictionary<string, string>();
            Spreadsheets = (projectAttachmentsProvider.Spreadsheets ?? Enumerable.Empty<SpreadsheetDataModel>()).ToArray();
            DisplayName = "Link Named Cell";
        }

        public IReadOnlyList<SpreadsheetDataModel> Spreadsheets { get; }

        public SpreadsheetDataModel SelectedSpreadsheet
        {
            get => _selectedSpreadsheet;
            set
            {
                _selectedSpreadsheet = value;
                SelectedNamedCell = null;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(NamedCells));
            }
        }

        public IEnumerable<NamedCellDataModel> NamedCells => SelectedSpreadsheet?.NamedCells ?? Enumerable.Empty<NamedCellDataModel>();

        public NamedCellDataModel SelectedNamedCell
        {
            get => _selectedNamedCell;
            set
            {
                _selectedNamedCell = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanOk));
            }
        }

        /// <summary>
        /// The chosen name with each known variable's value replaced by its token, e.g.
        /// "Rate_12" with {LineNumber} = 12 gives "Rate_{LineNumber}". Null when nothing is chosen.
        /// </summary>
        public string TokenisedNamedReference
        {
            get
            {
                var name = SelectedNamedCell?.Name;
                if (string.IsNullOrEmpty(name))
                {
                    return null;
                }

                foreach (var variable in _knownVariables.Where(v => !string.IsNullOrEmpty(v.Value)).OrderByDescending(v => v.Value.Length))
                {
                    name = name.Replace(variable.Value, variable.Key);
                }

                return name;
            }
        }

        public bool CanOk => SelectedNamedCell != null;

        public void Ok() => TryClose(true);

        public void Cancel() => TryClose(false);
    }
}
