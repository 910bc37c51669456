/*
 * Builds the candidate list once, in the constructor: every spreadsheet from the provider except
 * those being replaced. The user's choice is stored as an id. SelectedSpreadsheet maps that id
 * back into the list, and CanSubstitute allows Substitute only when the id matches a listed
 * spreadsheet. Substitute and Cancel close the dialog with true or false; the caller then reads
 * SelectedSpreadsheetId.
 */
using System;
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
    /// Dialog in which the user picks the spreadsheet that takes the place of the spreadsheets
    /// being substituted. The spreadsheets being substituted are not offered.
    /// </summary>
    public class SubstituteSpreadsheetsViewModel : PopupViewModel
    {
        /// <summary>
        /// The caller supplies only the ids being replaced; the remaining constructor arguments
        /// come from wherever the factory is built.
        /// </summary>
        public delegate SubstituteSpreadsheetsViewModel Factory(Guid[] spreadsheetIdsBeingReplaced);

        private Guid _selectedSpreadsheetId;

        public SubstituteSpreadsheetsViewModel(IProjectAttachmentsProvider projectAttachmentsProvider, Guid[] spreadsheetIdsBeingReplaced, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)

            : base(clientEventBroker, securityProvider)

        {
            // A null argument excludes nothing. The HashSet gives constant-time lookups in the
            // filter.
            var replaced = new HashSet<Guid>(spreadsheetIdsBeingReplaced ?? Array.Empty<Guid>());
            // The list is a snapshot taken at construction; later changes in the provider do not
            // reach the dialog.
            Spreadsheets = (projectAttachmentsProvider.Spreadsheets ?? Enumerable.Empty<SpreadsheetDataModel>())
                .Where(s => !replaced.Contains(s.Id))
                .ToArray();
            DisplayName = "Substitute Spreadsheets";
        }

        public IReadOnlyList<SpreadsheetDataModel> Spreadsheets { get; }

        public Guid SelectedSpreadsheetId
        {
            get => _selectedSpreadsheetId;
            set
            {
                _selectedSpreadsheetId = value;
                NotifyOfPropertyChange();
                // SelectedSpreadsheet and CanSubstitute both derive from the id, so all three are
                // notified.
                NotifyOfPropertyChange(nameof(SelectedSpreadsheet));
                NotifyOfPropertyChange(nameof(CanSubstitute));
            }
        }

        public SpreadsheetDataModel SelectedSpreadsheet
        {
            // Guid.Empty, or an id not in the list, yields null, and that disables Substitute.
            get => Spreadsheets.FirstOrDefault(s => s.Id == SelectedSpreadsheetId);
            // Clearing the selection stores Guid.Empty.
            set => SelectedSpreadsheetId = value?.Id ?? Guid.Empty;
        }

        public bool CanSubstitute => SelectedSpreadsheet != null;

        public void Substitute() => TryClose(true);

        public void Cancel() => TryClose(false);
    }
}
