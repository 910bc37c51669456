/*
 * Runs one import from start to finish. It first checks that the expected files exist and carry
 * the required fields, then reads every DBF entity type into a VOProject. Unless told to ignore
 * them, unimplemented-feature warnings stop the run there. Otherwise the ordered handlers turn the
 * project into an export model, which is compressed, encrypted and sent to the project management
 * service, with each outcome mapped to a ReturnCode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums.Import;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.FeatureValidations;
using Calretec.ExpertEstimation.Import.Handlers;
using Calretec.ExpertEstimation.Import.IO;
using Calretec.ExpertEstimation.Import.Mappers;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Serilog;
using SytarixVORDDClasses;

namespace Calretec.ExpertEstimation.Import
{
    public class Importer 
    {
        private readonly IValidFileChecker _validFileChecker;
        private readonly IFileExistanceChecker _fileExistanceChecker;
        private readonly IProjectManagementCommandService _projectManagementService;
        /// <summary>
        /// The second Import overload runs these in ascending Order, and each one fills part of the
        /// shared ImportResult.
        /// </summary>
        private readonly IHandler[] _handlers;
        /// <summary>
        /// Each validator reports whether the project uses the feature it guards.
        /// </summary>
        private readonly IValidateFeature[] _featureValidators;
        private readonly IEntityMapper _entityMapper;
        private readonly IOutput _output;

        public Importer(
            IValidFileChecker validFileChecker,
            IFileExistanceChecker fileExistanceChecker,
            IProjectManagementCommandService projectManagementService,
            IHandler[] handlers,
            IValidateFeature[] featureValidators,
            IEntityMapper entityMapper,
            IOutput output)
        {
            _validFileChecker = validFileChecker;
            _fileExistanceChecker = fileExistanceChecker;
            _projectManagementService = projectManagementService;
            _handlers = handlers;
            _featureValidators = featureValidators;
            _entityMapper = entityMapper;
            _output = output;
        }

        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        public static extern int MessageBox(IntPtr h, string m, string c, uint type);

        /// <summary>
        /// Returns DataError when files or fields are missing, when reading fails or when the
        /// service rejects the import; FeatureWarnings on blocking warnings; FriendlyError or
        /// UnknownError for errors thrown later. Messages go to the output, not out as exceptions.
        /// </summary>
        public ReturnCode Import(string eeFileName, Guid folderId, bool ignoreWarnings)
        {
            Log.Information("Starting import of {importFileName}", eeFileName);

            try
            {
                // The file check runs first, so fields are checked only when every file is
                // present. Each missing item is written as its own error line.
                var missingFiles = _fileExistanceChecker.Check().ToArray();
                if (missingFiles.Length != 0)
                {
                    missingFiles.ForEach(_output.WriteError);
                    return ReturnCode.DataError;
                }

                var missingFields = _validFileChecker.Check().ToArray();
                if (missingFields.Length != 0)
                {
                    missingFields.ForEach(_output.WriteError);
                    return ReturnCode.DataError;
                }

                VOProject project;

                // Any failure while reading is reported as DataError here and does not reach the
                // outer handlers. For a wrapped Sytarix exception, only the inner message is
                // shown.
                try
                {
                    project = ReadVOFiles(eeFileName);
                }
                catch (global::Sytarix.Internal.SytarixWrappedException exception)
                {
                    _output.WriteError(exception.InnerException.Message);
                    return ReturnCode.DataError;
                }
                catch (Exception exception)
                {
                    _output.WriteError(exception.Format(true));
                    return ReturnCode.DataError;
                }
                
                // Warnings
                if (!ignoreWarnings && ProjectRequireSomeUnimplementedFeatures(project))
                {
                    return ReturnCode.FeatureWarnings;
                }

                var result = Import(project);

                result.Project.CreatedBy = Environment.UserName;
                // The access payload is built from the decoded project password only when the
                // project uses passwords; otherwise none is sent.
                var payload = project.UsesPasswords
                    ? project.Password.Decode().ToTransportPayload()
                    : null;

                // Data holds two elements in this order: the version marker bytes, then the
                // serialized, compressed and encrypted project model.
                var importResponse = _projectManagementService.ImportProject(
                    new ImportProjectRequest
                    {
                        Data = new[]
                        {
                            CommonConstants.Version1EncryptionBytes,
                            result.Project.SerializeAndCompress().Encrypt()
                        },
                        AccessPayLoad = payload,
                        FolderId = folderId
                    });

                // A non-success status writes the service's error text and returns DataError.
                if (importResponse.Status != ReturnStatus.Success)
                {
                    Log.Error(@"ProjectImportService.ImportVOProject returned !Success");
                    _output.WriteError(importResponse.Error);
                    return ReturnCode.DataError;
                }

                // On success the new project id is written first, then each handler warning on its
                // own line.
                _output.WriteOutput(importResponse.ProjectId.ToString());
                result.Warnings.ForEach(_output.WriteOutput);
                Log.Information("Succeeded");
            }
            catch (ExpertEstimationException exception)
            {
                _output.WriteError(exception.Format(false));
                return ReturnCode.FriendlyError;
            }
            catch (Exception exception)
            {
                _output.WriteError(exception.Format(true));
                return ReturnCode.UnknownError;
            }

            return ReturnCode.Success;
        }

        /// <summary>
        /// Reads each entity type's file in turn through the entity mapper into a new VOProject.
        /// The project is given a factory that wraps its argument in a new ArrayParser.
        /// OriginalFileName is the import file name without directory or extension.
        /// </summary>
        private VOProject ReadVOFiles(string eeFileName)
        {
            var project = new VOProject(x => new ArrayParser(x))
            {
                OriginalFileName = Path.GetFileNameWithoutExtension(eeFileName)
            };

            project.Activities.AddRange(_entityMapper.MapAll<VOActivity>());
            project.Comparisons.AddRange(_entityMapper.MapAll<VOComparison>());
            project.CostCodes.AddRange(_entityMapper.MapAll<VOCostCode>());
            project.Resources.AddRange(_entityMapper.MapAll<VOResource>());
            project.ScheduleItems.AddRange(_entityMapper.MapAll<VOScheduleItem>());
            project.SetBases(_entityMapper.MapAll<VOBase>());

            return project;
        }

        // Features in VO that are not fully implemented in EE
        public bool ProjectRequireSomeUnimplementedFeatures(VOProject project)
        {
            bool projectRequireOneOfUnimplementedFeatures = false;
            foreach (IValidateFeature validateFeature in _featureValidators)
            {
                bool featureIsBeingUsed = validateFeature.DoesProjectRequireFeature(project);

                projectRequireOneOfUnimplementedFeatures |= featureIsBeingUsed;
                
                if (featureIsBeingUsed)
                {
                    _output.WriteError(validateFeature.ValidationMessage);
                }
            }

            return projectRequireOneOfUnimplementedFeatures;
        }

        /// <summary>
        /// All handlers share one ImportResult, so a later handler can read what an earlier one
        /// stored. Changing Order values changes what each handler finds there.
        /// </summary>
        public ImportResult Import(VOProject voproject)
        {
            var result = new ImportResult();

            foreach (var handler in _handlers.OrderBy(h => h.Order))
            {
                handler.Handle(voproject, result);
            }

            return result;
        }
    }
}
