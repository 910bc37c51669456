/*
 * Takes the paths of two XML cost schedule files, one for direct costs and one for overhead costs.
 * It imports them into a new project in the selected folder on the connected server, then opens
 * that project. Create is a coroutine of IResult steps. It checks that both files exist and that
 * the importer accepts them before setting IsCreating, then runs the import as an AsyncTask behind
 * a busy message. Warnings raise an alert, and any error text is split into lines for a
 * validation-failure dialog. Only a Success status with a project id clears the paths and opens
 * the project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create
{
    /// <summary>
    /// Page that creates an Expert Estimation project from the XML cost schedule files (direct
    /// and overhead costs) in the selected folder on the connected server, then opens it.
    /// </summary>
    [Description("Create From XML Import")]
    public class CreateProjectFromXmlImportViewModel : CreateProjectViewModel
    {
        private readonly ICatsProjectImporter _catsProjectImporter;
        private readonly IConnectedServerDetails _connectedServerDetails;
        private readonly IModalDialogProvider _modalDialogProvider;
        /// <summary>
        /// This factory builds the dialog that lists the error lines of the import.
        /// </summary>
        private readonly CatsImportValidationFailViewModel.Factory _validationFailFactory;
        private string _importCatsDirectCostFilePath;
        private string _importCatsOverheadCostFilePath;
        /// <summary>
        /// True while an import runs; CanCreateProject refuses to allow creation while it is set.
        /// </summary>
        private bool _isCreating;

        public CreateProjectFromXmlImportViewModel(IClientEventBroker clientEventBroker, IProjectAccessCheck accessCheck,
            ICatsProjectImporter catsProjectImporter, ISecurityProvider securityProvider,
            IConnectedServerDetails connectedServerDetails, IModalDialogProvider modalDialogProvider,
            CatsImportValidationFailViewModel.Factory validationFailFactory)
            : base(clientEventBroker, securityProvider, accessCheck)
        {
            _modalDialogProvider = modalDialogProvider;
            _validationFailFactory = validationFailFactory;
            _catsProjectImporter = catsProjectImporter;
            _connectedServerDetails = connectedServerDetails;
            DisplayName = "Import XML File";
        }

        [Required(ErrorMessage = "You must select the direct cost XML file.")]
        public string ImportCatsDirectCostFilePath
        {
            get => _importCatsDirectCostFilePath;
            set
            {
                // The comparison is ordinal. CanCreate is notified because a blank path blocks
                // creation.
                if (string.Equals(_importCatsDirectCostFilePath, value, StringComparison.Ordinal)) return;
                _importCatsDirectCostFilePath = value;
                NotifyOfPropertyChange(() => ImportCatsDirectCostFilePath);
                NotifyOfPropertyChange(() => CanCreate);
            }
        }

        [Required(ErrorMessage = "You must select the overhead cost XML file.")]
        public string ImportCatsOverheadCostFilePath
        {
            get => _importCatsOverheadCostFilePath;
            set
            {
                if (string.Equals(_importCatsOverheadCostFilePath, value, StringComparison.Ordinal)) return;
                _importCatsOverheadCostFilePath = value;
                NotifyOfPropertyChange(() => ImportCatsOverheadCostFilePath);
                NotifyOfPropertyChange(() => CanCreate);
            }
        }

        private bool IsCreating
        {
            get => _isCreating;
            set
            {
                if (Equals(_isCreating, value)) return;
                _isCreating = value;
                NotifyOfPropertyChange(() => CanCreate);
            }
        }

        protected override bool CanCreateProject()
        {
            // Unlike the blank-project page, this check does not call IsValid. The paths only need
            // to be non-blank here, and whether the files exist is checked in Create.
            return !IsCreating
                   && !string.IsNullOrWhiteSpace(ImportCatsDirectCostFilePath)
                   && !string.IsNullOrWhiteSpace(ImportCatsOverheadCostFilePath)
                   && CanCreateProjectInSelectedFolder();
        }

        public override IEnumerable<IResult> Create()
        {
            // Existence is checked before IsCreating is set, so these early exits have no flag to
            // reset.
            if (!System.IO.File.Exists(ImportCatsDirectCostFilePath) || !System.IO.File.Exists(ImportCatsOverheadCostFilePath))
            {
                Alert.OfError("Import XML File", "The selected XML file could not be found.");
                yield return Stop.Now();
            }

            // The importer vets both files together before any server work starts.
            if (!_catsProjectImporter.CanImport(ImportCatsDirectCostFilePath, ImportCatsOverheadCostFilePath))
            {
                Alert.OfError("Import XML File", "The selected files are not XML cost schedule files that can be imported.");
                yield return Stop.Now();
            }

            // From here on, every exit clears IsCreating on the UI thread.
            IsCreating = true;
            // The address is read before the background task; the import and the later OpenProject
            // both use this value.
            var serverUri = _connectedServerDetails.HostWithTransport;
            ImportResult importResult = null;
            yield return AsyncTask.For(() =>
            {
                // The closure assigns importResult, so it stays null unless Import returns a
                // value.
                importResult = _catsProjectImporter.Import(ImportCatsDirectCostFilePath, ImportCatsOverheadCostFilePath, serverUri, FolderId);

                // All warnings go into one alert, one per line, even when the import otherwise
                // succeeds.
                if (importResult.Warnings != null && importResult.Warnings.Any())
                {
                    Alert.OfWarning("Project Import", string.Join("\n", importResult.Warnings));
                }
            }, false).WithBusyMessage("Importing project. Please wait...");

            // A null result is reported as an error on the server.
            if (importResult == null)
            {
                Alert.OfError("Project Import", "Project import failed due to an error on the server");
                yield return UIThread.Execute(() => IsCreating = false);
                yield return Stop.Now();
            }

            // The files' validation errors (or the server's refusal), one per line, in a list.
            if (!string.IsNullOrWhiteSpace(importResult.Error))
            {
                // The text is split on both CRLF and LF, and empty entries are dropped. For
                // example, "a\r\n\r\nb" gives the two entries "a" and "b".
                var errors = importResult.Error.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                // The run goes on after the dialog, and the status check below still decides
                // whether a project opens.
                yield return UIThread.Execute(() => _modalDialogProvider.ShowModal(_validationFailFactory(errors)));
            }

            // Both a Success status and a project id are needed to open the project; otherwise
            // only IsCreating is reset.
            if (importResult.Status == ImportExport.ReturnStatus.Success && importResult.ProjectId.HasValue)
            {
                // Clearing the paths through their setters also re-notifies CanCreate.
                ImportCatsDirectCostFilePath = null;
                ImportCatsOverheadCostFilePath = null;
                // IsCreating is reset just before any Stop that OpenProject yields, as on the
                // failure paths above.
                foreach (var result in OpenProject(serverUri, importResult.ProjectId.Value))
                {
                    if (result is Stop)
                        yield return UIThread.Execute(() => IsCreating = false);
                    yield return result;
                }
            }

            // This step is reached both after a successful open and after an import that opened
            // nothing.
            yield return UIThread.Execute(() => IsCreating = false);
        }
    }
}
