/*
 * Imports a project from a file the user picks, then opens it. The ImportFilePath setter and the
 * private IsCreating flag both re-raise CanCreate, which CanCreateProject derives from them and
 * the base folder check. Create is a coroutine of results that checks the file exists and picks an
 * importer. It then runs the import as an async task against the connected server, reports
 * warnings and errors, and on success clears the path and passes on the results of OpenProject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Security;
using Serilog;
using Calretec.ExpertEstimation.Client.Properties;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create
{
    using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
    [Description("Create From Import")]
    public class CreateProjectFromImportViewModel : CreateProjectViewModel
    {
        private readonly IProjectAccessCheck _accessCheck;
        /// <summary>
        /// Create searches this array in order and uses the first importer whose CanImport accepts
        /// the path, so the order decides between importers that accept the same file; an empty
        /// array leads to the unsupported-format alert.
        /// </summary>
        private readonly IProjectImporter[] _projectImporters;
        /// <summary>
        /// HostWithTransport is read once per Create and the same value goes to the importer and to
        /// OpenProject, so the project is opened from the server it was imported into.
        /// </summary>
        private readonly IConnectedServerDetails _connectedServerDetails;
        private string importFilePath;
        private bool isCreating;

        public CreateProjectFromImportViewModel(IClientEventBroker clientEventBroker, IProjectAccessCheck accessCheck,
            IProjectImporter[] projectImporters, ISecurityProvider securityProvider,
            IConnectedServerDetails connectedServerDetails)
            : base(clientEventBroker, securityProvider, accessCheck)
        {
            _accessCheck = accessCheck;
            _projectImporters = projectImporters;
            _connectedServerDetails = connectedServerDetails;
            DisplayName = "Import File";
        }

        
        [Required(ErrorMessage = "You must select a project file location.")]
        public string ImportFilePath
        {
            get { return importFilePath; }
            // The comparison is ordinal, so a change of letter case alone counts as a new value.
            // CanCreate, FileHasBeenChosen and FileName are all derived from this path, so each is
            // re-raised with it.
            set
            {
                if (string.Equals(importFilePath, value, StringComparison.Ordinal))
                    return;

                importFilePath = value;
                NotifyOfPropertyChange(() => CanCreate);
                NotifyOfPropertyChange(() => FileHasBeenChosen);
                NotifyOfPropertyChange(() => FileName);
                NotifyOfPropertyChange(() => ImportFilePath);
            }
        }

        public bool FileHasBeenChosen
        {
            get { return !string.IsNullOrEmpty(ImportFilePath); }
        }

        public string FileName
        {
            // Only null gives the placeholder text; otherwise the name part of the path is shown,
            // e.g. C:\data\job.EE4 gives job.EE4. A successful import sets the path to null, which
            // brings the placeholder back.
            get { return ImportFilePath == null ? "No project file selected." : Path.GetFileName(ImportFilePath); }
        }

        protected override bool CanCreateProject()
        {
            // Whitespace-only paths are rejected here, although FileHasBeenChosen treats them as
            // chosen, so a path of "  " shows as chosen while Create stays disabled.
            return !IsCreating && !string.IsNullOrWhiteSpace(ImportFilePath) && CanCreateProjectInSelectedFolder();
        }

        

        /// <summary>
        /// True for the length of an import, so CanCreateProject returns false and a second Create
        /// cannot start while one is running.
        /// </summary>
        bool IsCreating
        {
            get { return isCreating; }
            set
            {
                if (Equals(isCreating, value))
                    return;

                isCreating = value;
                NotifyOfPropertyChange(() => IsCreating);
                NotifyOfPropertyChange(() => CanCreate);
            }
        }

        public override IEnumerable<IResult> Create()
        {
            // The code after each Stop assumes the check before it passed (for instance that
            // importer is not null), so the flow depends on the Stop result ending the coroutine.
            if (!System.IO.File.Exists(ImportFilePath))
            {
                Alert.OfError(Resources.ImportProject, Resources.ImportProjectErrorFileNotFound);
                yield return Stop.Now();
            }

            if (!CanCreateProjectInSelectedFolder())
                yield return Stop.Now();

            Log.Debug("Start Create");
            IsCreating = true;

            var importer = _projectImporters.FirstOrDefault(i => i.CanImport(ImportFilePath));

            if (importer == null)
            {
                Log.Debug("No importer - Could not import the selected file. Expert Estimation can only import .EE3 and .EE4 file formats.");
                Alert.OfError("Import Project", "Could not import the selected file. Expert Estimation can only import .EE3 and .EE4 file formats.");
                yield return UIThread.Execute(() => IsCreating = false);
                yield return Stop.Now();
            }

            Log.Debug("Selected Importer - {selectedImporterType}", importer.GetType().Name);

            // Assigned only inside the async task; if the task does not complete the assignment,
            // it stays null, and the check after the task reports that as a server failure.
            ImportResult importResult = null;
            string uri = _connectedServerDetails.HostWithTransport;

            yield return AsyncTask.For(
                () =>
                {
                    importResult = importer.Import(ImportFilePath, uri, FolderId);

                    Log.Debug("After Import Result - {importResult}", importResult.Status.ToString());
                    if (importResult.Warnings != null && importResult.Warnings.Any())
                    {
                        var importWarnings = string.Join("\n", importResult.Warnings);
                        Log.Debug("After Import Result - Warnings: {importWarnings}", importWarnings);
                        Alert.OfWarning("Project Import", importWarnings);
                    }

                    if (!string.IsNullOrWhiteSpace(importResult.Error))
                    {
                        Log.Debug("After Import Result - Errors: {importErrors}", importResult.Error);
                        Alert.OfError("Import Error", importResult.Error);
                    }
                },
                false).WithBusyMessage("Importing project. Please wait...");

            if (importResult == null)
            {
                Alert.OfError("Project Import", "Project import failed due to an error on the server");
                yield return UIThread.Execute(() => IsCreating = false);
                yield return Stop.Now();
            }

            if (importResult.Status == ImportExport.ReturnStatus.Success)
            {
                ImportFilePath = null;

                Log.Debug("Successful Import");
                foreach (IResult result in OpenProject(uri, importResult.ProjectId.Value))
                {
                    Log.Debug("Results of OpenProject - {importOpenResults}", result.ToString());
                    // A Stop from OpenProject would end the coroutine before the final reset, so
                    // IsCreating is cleared first.
                    if (result is Stop)
                        yield return UIThread.Execute(() => IsCreating = false);
                    yield return result;
                }
            }

            Log.Debug("Finished Creating - IsCreating = false");
            yield return UIThread.Execute(() => IsCreating = false);
        }
    }
}
