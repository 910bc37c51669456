/*
 * Builds a complete project export model by asking each per-area import/export service for its
 * part, then packs it into an encrypted zip for a caller's stream; importing runs the other way
 * through the same services. ExportToStream calls Export, writes the binary blobs (save points,
 * archived data, attachments) as separate zip entries and clears them on the model, then
 * serializes what remains into a "data" entry. The zip is AES-encrypted behind a version header.
 * Import builds a ProjectImportContext, sets unit-of-work flags, imports the project and then
 * every area in a fixed order, and copies the context's warnings into the caller's list. Each step
 * is wrapped in ExecuteOperation, which times it in the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using Microsoft.IO;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;
using Serilog;
using Serilog.Events;
using Calretec.ExpertEstimation.Wrappers;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Coordinates whole-project export and import across the per-area services injected below,
    /// writing through the UnitOfWork supplied by the base class.
    /// </summary>
    public class ImportExportDomainService : DomainServiceThatWritesAggregates, IImportExportDomainService
    {
        /// <summary>
        /// Serilog message templates handed to BeginTimedOperation for the start, end and
        /// over-limit events of each step; the named placeholders are filled by the timed
        /// operation, not by this class.
        /// </summary>
        private const string BeginningOperationMessage = "[IEDS] Beginning operation {TimedOperationId}: {TimedOperationDescription}";
        private const string CompletedOperationMessage = "[IEDS] Completed operation {TimedOperationId}: {TimedOperationDescription} in {TimedOperationElapsed} ({TimedOperationElapsedInMs} ms)";
        private const string ExceededOperationMessage = "Operation {TimedOperationId}: {TimedOperationDescription} exceeded the limit of {WarningLimit} by completing in {TimedOperationElapsed}  ({TimedOperationElapsedInMs} ms)";

        /// <summary>
        /// One collaborator per project area. Each is used once in Export and once in
        /// ImportProjectInternal, except the repositories and query service, which serve only one
        /// direction.
        /// </summary>
        private readonly ICashFlowScenarioImportExportDomainService _cashFlowScenarioImportExportDomainService;
        private readonly IProjectAttachmentQueryDomainService _projectAttachmentQueryDomainService;
        private readonly ICodeSetImportExportDomainService _codeSetImportExport;
        private readonly IDirectCostScheduleImportExportDomainService _directCostScheduleImportExportDomainService;
        private readonly IGlobalDefinesImportExportDomainService _globalDefinesImportExport;
        private readonly IProjectNoteImportExportDomainService _projectNoteImportExportDomainService;
        private readonly IItemNoteImportExportDomainService _itemNoteImportExportDomainService;
        private readonly IMarginImportExportDomainService _marginImportExport;
        private readonly IMatrixImportExportDomainService _matrixImportExportDomainService;
        private readonly IMetricImportExportDomainService _metricImportExportDomainService;
        private readonly IOverheadCostScheduleImportExportDomainService _overheadCostScheduleImportExportDomainService;
        private readonly IProjectAttachmentImportExportDomainService _projectAttachmentImportExportDomainService;
        private readonly IProjectImportExportDomainService _projectImportExport;
        private readonly IProjectPolicyImportExportDomainService _projectPolicyImportExportDomainService;
        private readonly ICurrentContext _currentContext;
        private readonly IProjectSavePointsImportExportDomainService _projectSavePointsImportExportDomainService;
        private readonly IProjectSecurityImportExportDomainService _projectSecurityImportExportDomainService;
        private readonly IArchiveProjectsRepository _archiveProjectsRepository;
        private readonly IQuotationComparisonImportExportDomainService _quotationComparisonImportExportDomainService;
        private readonly IResourceCalculationTemplateImportExportDomainService _resourceCalculationTemplateImportExportDomainService;
        private readonly IResourceFolderImportExportDomainService _resourceFolderImportExportDomainService;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IResourceScheduleImportExportDomainService _resourceScheduleImportExport;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly ISpreadGroupsImportExportDomainService _spreadGroupsImportExportDomainService;
        private readonly ISubcontractorComparisonImportExportDomainService _subcontractorComparisonImportExportDomainService;
        private readonly ITakeOffSetImportExportDomainService _takeOffSetImportExport;
        private readonly ITodoListImportExportDomainService _todoListImportExportDomainService;
        private readonly ICarbonFactorImportExportDomainService _carbonFactorImportExportDomainService;
        private readonly ICarbonProfileImportExportDomainService _carbonProfileImportExportDomainService;

        /// <summary>
        /// Stores the injected collaborators and passes the unit of work to the base class. No
        /// collaborator is checked for null here, so a missing one only fails when its step runs.
        /// </summary>
        public ImportExportDomainService(IUnitOfWork unitOfWork,
            IProjectImportExportDomainService projectImportExport,
            IGlobalDefinesImportExportDomainService globalDefinesImportExport,
            IResourceScheduleRepository resourceScheduleRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IResourceScheduleImportExportDomainService resourceScheduleImportExport,
            IResourceFolderImportExportDomainService resourceFolderImportExportDomainService,
            IResourceCalculationTemplateImportExportDomainService resourceCalculationTemplateImportExportDomainService,
            ICodeSetImportExportDomainService codeSetImportExport,
            ITakeOffSetImportExportDomainService takeOffSetImportExport,
            IMarginImportExportDomainService marginImportExport,
            ISpreadGroupsImportExportDomainService spreadGroupsImportExportDomainService,
            IDirectCostScheduleImportExportDomainService directCostScheduleImportExportDomainService,
            IOverheadCostScheduleImportExportDomainService overheadCostScheduleImportExportDomainService,
            IMatrixImportExportDomainService matrixImportExportDomainService,
            IQuotationComparisonImportExportDomainService quotationComparisonImportExportDomainService,
            ICashFlowScenarioImportExportDomainService cashFlowScenarioImportExportDomainService,
            IProjectAttachmentImportExportDomainService projectAttachmentImportExportDomainService,
            ISubcontractorComparisonImportExportDomainService subcontractorComparisonImportExportDomainService,
            IMetricImportExportDomainService metricImportExportDomainService,
            ITodoListImportExportDomainService todoListImportExportDomainService,
            IProjectPolicyImportExportDomainService projectPolicyImportExportDomainService,
            IProjectNoteImportExportDomainService projectNoteImportExportDomainService,
            IProjectAttachmentQueryDomainService projectAttachmentQueryDomainService,
            IItemNoteImportExportDomainService itemNoteImportExportDomainService,
            IProjectSavePointsImportExportDomainService projectSavePointsImportExportDomainService,
            IProjectSecurityImportExportDomainService projectSecurityImportExportDomainService,
            IArchiveProjectsRepository archiveProjectsRepository,
            ICarbonFactorImportExportDomainService carbonFactorImportExportDomainService,
            ICarbonProfileImportExportDomainService carbonProfileImportExportDomainService,
            ICurrentContext currentContext)
            : base(unitOfWork)
        {
            _projectImportExport = projectImportExport;
            _globalDefinesImportExport = globalDefinesImportExport;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _resourceScheduleImportExport = resourceScheduleImportExport;
            _resourceFolderImportExportDomainService = resourceFolderImportExportDomainService;
            _resourceCalculationTemplateImportExportDomainService = resourceCalculationTemplateImportExportDomainService;
            _codeSetImportExport = codeSetImportExport;
            _takeOffSetImportExport = takeOffSetImportExport;
            _marginImportExport = marginImportExport;
            _spreadGroupsImportExportDomainService = spreadGroupsImportExportDomainService;
            _directCostScheduleImportExportDomainService = directCostScheduleImportExportDomainService;
            _overheadCostScheduleImportExportDomainService = overheadCostScheduleImportExportDomainService;
            _matrixImportExportDomainService = matrixImportExportDomainService;
            _quotationComparisonImportExportDomainService = quotationComparisonImportExportDomainService;
            _cashFlowScenarioImportExportDomainService = cashFlowScenarioImportExportDomainService;
            _projectAttachmentImportExportDomainService = projectAttachmentImportExportDomainService;
            _subcontractorComparisonImportExportDomainService = subcontractorComparisonImportExportDomainService;
            _metricImportExportDomainService = metricImportExportDomainService;
            _todoListImportExportDomainService = todoListImportExportDomainService;
            _projectPolicyImportExportDomainService = projectPolicyImportExportDomainService;
            _projectNoteImportExportDomainService = projectNoteImportExportDomainService;
            _projectAttachmentQueryDomainService = projectAttachmentQueryDomainService;
            _itemNoteImportExportDomainService = itemNoteImportExportDomainService;
            _projectSavePointsImportExportDomainService = projectSavePointsImportExportDomainService;
            _projectSecurityImportExportDomainService = projectSecurityImportExportDomainService;
            _archiveProjectsRepository = archiveProjectsRepository;
            _carbonFactorImportExportDomainService = carbonFactorImportExportDomainService;
            _carbonProfileImportExportDomainService = carbonProfileImportExportDomainService;
            _currentContext = currentContext;
        }

        /// <summary>
        /// Exports the project, zips and encrypts it, and writes the encrypted bytes to stream from
        /// that stream's current position. It returns the project's name. userId is forwarded to
        /// Export. The two booleans for attachments and save points decide which blobs are
        /// gathered.
        /// </summary>
        public string ExportToStream(Stream stream, Guid projectId, Guid? userId, bool includeProjectId, bool withAttachments, bool withProjectSavePoints)
        {
            var projectModel = Export(projectId, userId, withAttachments, withProjectSavePoints);
            // When includeProjectId is false the serialized model carries no Id. ImportFromArchive
            // rejects such a model, so only exports made with includeProjectId can later be
            // restored from archive.
            projectModel.Id = includeProjectId ? projectId : (Guid?) null;

            var encryptedStream = MemoryStreamManager.GetRecyclableMemoryStreamInstance();
            // The encryption-type header goes into the output before any ciphertext, so a reader
            // can tell which scheme follows before decrypting.
            CryptographyExtensions.WriteEncryptionHeaderBytes(encryptedStream, ProjectExportEncryptionType.Version2Encryption);
            var dataContractSerializer = new DataContractSerializer(typeof(ProjectExportModel));
            using var algorithm = CryptographyExtensions.GetConfiguredAesManaged(null);
            // Ciphertext written through encryptionStream lands in encryptedStream. It stays in
            // memory until the final copy to the caller's stream.
            using var encryptionStream = new CryptoStream(encryptedStream, algorithm.CreateEncryptor(), CryptoStreamMode.Write);
            using var zippedContents = MemoryStreamManager.GetRecyclableMemoryStreamInstance();
            // leaveOpen is true so that disposing the archive, which finishes the zip structure,
            // does not close zippedContents, which is still read below.
            using (var archive = new ZipArchive(zippedContents, ZipArchiveMode.Create, true))
            {
                // The blob helpers run before AddBaseDataToZip because each one nulls the bytes it
                // wrote. The later serialization of the model then leaves them out instead of
                // storing them twice.
                AddSavePointsToZip(projectModel, archive);
                AddArchiveDataToZip(projectModel, archive);
                AddProjectAttachmentsToZip(projectModel, archive);
                AddBaseDataToZip(archive, dataContractSerializer, projectModel);
            }
            // The archive was written to zippedContents, leaving its position at the end. It must
            // be rewound, or CopyTo would encrypt nothing.
            zippedContents.Position = 0;
            zippedContents.CopyTo(encryptionStream);
            // FlushFinalBlock pads and emits the last cipher block. Without it, the tail of the
            // zip would be missing from encryptedStream when it is copied out.
            encryptionStream.FlushFinalBlock();
            // Rewound so the full encrypted content, header included, is copied to the caller's
            // stream.
            encryptedStream.Position = 0;
            encryptedStream.CopyTo(stream);
            return projectModel.Name;
        }

        /// <summary>
        /// Serializes the model with the DataContractSerializer into a buffer, then copies it into
        /// the "data" entry. The buffer's length gives the size that is logged.
        /// </summary>
        private static void AddBaseDataToZip(ZipArchive archive, DataContractSerializer serialiser, ProjectExportModel project)
        {
            using var projectContents = archive.CreateEntry("data").Open();
            using var ms = MemoryStreamManager.GetRecyclableMemoryStreamInstance();
            serialiser.WriteObject(ms, project);
            // After WriteObject the buffer's position is at its end. It must be reset before
            // copying, or the entry would be empty.
            ms.Position = 0;
            ms.CopyTo(projectContents);
            ms.Flush();
            Log.Information("Project {ProjectName} data is {StreamSize:N0} bytes", project.Name, ms.Length);
        }

        /// <summary>
        /// Writes each attachment's bytes to its own entry named attachment\{Id}, a
        /// backslash-separated name keyed by attachment Id. A null or empty list writes nothing.
        /// Each attachment reached in the loop must carry Data, since its Length is read.
        /// </summary>
        private static void AddProjectAttachmentsToZip(ProjectExportModel project, ZipArchive archive)
        {
            if (project.ProjectAttachments.IsNullOrEmpty())
            {
                return;
            }

            // Iterates over an array copy of the list, while setting Data on each element.
            foreach (var attachment in project.ProjectAttachments.ToArray())
            {
                using (var stream = archive.CreateEntry($"{"attachment"}\\{attachment.Id}").Open())
                {
                    stream.Write(attachment.Data, 0, attachment.Data.Length);
                    stream.Flush();
                }
                Log.Information("Project {ProjectName} Attachment Id {AttachmentId} is {StreamSize:N0} bytes", project.Name, attachment.Id, attachment.Data.Length);
                // Cleared after writing so the attachment's bytes are not serialized again into
                // the "data" entry.
                attachment.Data = null;
            }
        }

        /// <summary>
        /// Writes the archived project bytes, if any, as one entry named "archive". It then clears
        /// them from the model so the "data" entry excludes them.
        /// </summary>
        private static void AddArchiveDataToZip(ProjectExportModel project, ZipArchive archive)
        {
            if (project.ArchivedData.IsNullOrEmpty())
            {
                return;
            }

            using (var stream = archive.CreateEntry("archive").Open())
            {
                stream.Write(project.ArchivedData, 0, project.ArchivedData.Length);
                stream.Flush();
                Log.Information("Project {ProjectName} Archive Data is {StreamSize:N0} bytes", project.Name, project.ArchivedData.Length);
            }

            project.ArchivedData = null;
        }

        /// <summary>
        /// Writes each save point's bytes to an entry named savepoint\{Id}. Nothing is written if
        /// the save point container is null or its list is null or empty.
        /// </summary>
        private static void AddSavePointsToZip(ProjectExportModel project, ZipArchive archive)
        {
            if (project.ProjectSavePoints == null || project.ProjectSavePoints.SavePoints.IsNullOrEmpty())
            {
                return;
            }

            foreach (var attachment in project.ProjectSavePoints.SavePoints.ToArray())
            {
                using (var stream = archive.CreateEntry($"{"savepoint"}\\{attachment.Id}").Open())
                {
                    stream.Write(attachment.Data, 0, attachment.Data.Length);
                    stream.Flush();
                }
                Log.Information("Project {ProjectName} SavePoint DataId {DataId} is {StreamSize:N} bytes", project.Name, attachment.Id, attachment.Data.Length);
                // Cleared for the same reason as attachments: the bytes live in their own entry,
                // not in the serialized model.
                attachment.Data = null;
            }
        }

        /// <summary>
        /// Assembles the full export model by calling each area service in turn, each timed through
        /// ExecuteOperation with "Export" as the log context. The resource schedule is read once
        /// and shared by the code set, resource and folder exports. exportWithEffectivePrivileges
        /// switches the security export to the clone variant.
        /// </summary>
        public ProjectExportModel Export(Guid projectId, Guid? userId, bool withAttachments, bool withProjectSavePoints, bool exportWithEffectivePrivileges = false)
        {
            const string context = nameof(Export);
            
            // Attachments are exported only if requested and every attachment of the project
            // exists. A single missing attachment switches them off for all areas below that take
            // withAttachments.
            withAttachments = ExportWithAttachments(withAttachments, projectId);

            // The model returned here must already hold DirectCostSchedule and
            // OverheadCostSchedule objects, because only their Items are assigned further down.
            var projectModel = ExecuteOperation(() => _projectImportExport.Export(projectId), context, "Project Model");
            // The margin export also yields the resource types. They are kept in
            // marginWithResourceTypes and placed into the resource schedule model later.
            MarginWithResourceTypesExportModel marginWithResourceTypes = ExecuteOperation(() => _marginImportExport.Export(projectId), context, "Margin");
            ResourceSchedule rs = ExecuteOperation(() => _resourceScheduleRepository.GetForRead(projectId, true), context, "Resources");

            projectModel.Margin = marginWithResourceTypes.MarginExportModel;
            projectModel.ProjectNote = ExecuteOperation(() => _projectNoteImportExportDomainService.Export(projectId), context, "Project Note");
            projectModel.Policies = ExecuteOperation(() => _projectPolicyImportExportDomainService.Export(projectId), context, "Project Policies");
            
            projectModel.GlobalDefines = ExecuteOperation(() => _globalDefinesImportExport.Export(projectId, withAttachments), context, "Global Defines");
            projectModel.CodeSets = ExecuteOperation(() => _codeSetImportExport.Export(projectId, rs), context, "Code Sets");
            projectModel.TakeOffSets = ExecuteOperation(() => _takeOffSetImportExport.Export(projectId), context, "Take Off Sets");
            projectModel.CashFlowScenarios = ExecuteOperation(() => _cashFlowScenarioImportExportDomainService.Export(projectId), context, "Cash Flow Scenarios");
            
            projectModel.QuotationComparisons = ExecuteOperation(() => _quotationComparisonImportExportDomainService.Export(projectId, withAttachments), context, "Quotation Comparisons");
            projectModel.Matrices = ExecuteOperation(() => _matrixImportExportDomainService.Export(projectId, withAttachments), context, "Matrices");
            // Only Items is replaced; the rest of the schedule object comes from the project model
            // export above.
            projectModel.DirectCostSchedule.Items = ExecuteOperation(() => _directCostScheduleImportExportDomainService.Export(projectId, withAttachments), context, "Direct Cost Schedule");
            projectModel.OverheadCostSchedule.Items = ExecuteOperation(() => _overheadCostScheduleImportExportDomainService.Export(projectId, withAttachments), context, "Overhead Cost Schedule");
            projectModel.SubcontractorComparisons = ExecuteOperation(() => _subcontractorComparisonImportExportDomainService.Export(projectId, withAttachments), context, "Subcontractor Comparisons");
            projectModel.Metrics = ExecuteOperation(() => _metricImportExportDomainService.Export(projectId), context, "Metrics");
            projectModel.TodoList = ExecuteOperation(() => _todoListImportExportDomainService.Export(projectId), context, "To Do List");
            projectModel.ItemNotes = ExecuteOperation(() => _itemNoteImportExportDomainService.Export(projectId), context, "Item Notes");
            // When attachments are off, the lambda returns null without calling the service, so
            // the step is still timed but does no work. AddProjectAttachmentsToZip then skips it.
            projectModel.ProjectAttachments = ExecuteOperation(() => withAttachments == false 
                ? null 
                : _projectAttachmentImportExportDomainService.ExportWithAttachments(projectId), context, "Project Attachments");
            // Save points are exported only on request. A null here makes AddSavePointsToZip write
            // nothing.
            projectModel.ProjectSavePoints = ExecuteOperation(() => withProjectSavePoints == false 
                ? null 
                : _projectSavePointsImportExportDomainService.ExportSavePoints(projectId), context, "Project Save Points");

            // Loads the calculation results inside the timed step and combines them with the
            // shared resource schedule. Resource types are reused from the margin export rather
            // than fetched again.
            projectModel.ResourceSchedule = ExecuteOperation(() =>
            {
                var resultSet = _resourceScheduleCalculationResultsRepository.GetForRead(projectId, true);
                return new ResourceScheduleExportModel
                       {
                           Resources = _resourceScheduleImportExport.Export(projectId, rs, resultSet, withAttachments),
                           ResourceTypes = marginWithResourceTypes.ResourceTypes,
                           ResourceFolders = _resourceFolderImportExportDomainService.Export(rs),
                           CarbonFactors = _carbonFactorImportExportDomainService.Export(projectId),
                           CarbonProfiles = _carbonProfileImportExportDomainService.Export(projectId)
                       };
            }, context, "Resource Schedule");
            
            projectModel.ResourceCalculationTemplates = ExecuteOperation(() => new ResourceCalculationTemplateListExportModel
                                                                               {
                                                                                   Templates = _resourceCalculationTemplateImportExportDomainService.Export(projectId, withAttachments)
                                                                               }, context, "Resource Calculation Templates");
            // For a clone export the effective privileges are exported; otherwise the plain
            // security configuration is used.
            projectModel.SecurityConfiguration = ExecuteOperation(() => exportWithEffectivePrivileges
                                                                     ? _projectSecurityImportExportDomainService.ExportEffectivePrivilegesForProjectClone(projectId)
                                                                     : _projectSecurityImportExportDomainService.Export(projectId), context, "Effective Privileges");
            // Copies each exported group into a fresh SpreadGroupListExportModel so the model
            // holds a list wrapper rather than the raw collection.
            projectModel.SpreadGroupList = ExecuteOperation(() =>
            {
                var groups = new SpreadGroupListExportModel();
                _spreadGroupsImportExportDomainService.Export(projectId).ForEach(m => groups.Groups.Add(m));
                return groups;
            }, context, "Spread Groups");
            // Archived bytes are fetched only for projects flagged as archived. They are written
            // to the "archive" entry by AddArchiveDataToZip and then cleared.
            projectModel.ArchivedData = ExecuteOperation(() => projectModel.IsArchived == false ? null : _archiveProjectsRepository.Get(projectId).ExportedProjectFile, context, "Archived Project Data");
            
            return projectModel;
        }

        /// <summary>
        /// Imports a project as new, optionally into folderId and with a password for the import
        /// context. userId is passed in by the caller but not forwarded.
        /// </summary>
        public Project Import(ProjectExportModel model, Guid? userId, List<string> warnings, Guid? folderId = null, string password = null)
        {
            return DoImport(model, folderId, warnings, password);
        }

        /// <summary>
        /// Restores a project under the Id stored in the model. A model exported without its Id
        /// cannot be restored and raises an ExpertEstimationException before any work starts.
        /// </summary>
        public Project ImportFromArchive(ProjectExportModel model, List<string> warnings)
        {
            if (model.Id == null)
            {
                throw new ExpertEstimationException("Archive Project has no projectId");
            }

            // Archive restores pass no folder and no password; the true flag routes
            // ImportProjectInternal to the archive path.
            return DoImport(model, null, warnings, null, true);
        }

        /// <summary>
        /// Builds the import context from the model, folder and password, runs the import, then
        /// appends the context's warnings. If the import throws, the context's warnings are not
        /// copied to the caller's list.
        /// </summary>
        private Project DoImport(ProjectExportModel exportModel, Guid? folderId, List<string> warnings, string password = null, bool fromArchive = false)
        {
            var importContext = new ProjectImportContext(exportModel, folderId, password);

            var proj = ImportProjectInternal(exportModel, importContext, warnings, fromArchive);
            UpdateImportWarnings(importContext, warnings);

            return proj;
        }

        /// <summary>
        /// Appends the context's warnings to the caller's list; the Any check only skips the call
        /// when there are none.
        /// </summary>
        private void UpdateImportWarnings(ProjectImportContext importContext, List<string> warnings)
        {
            if (importContext.Warnings.Any())
            {
                warnings.AddRange(importContext.Warnings);
            }
        }

        /// <summary>
        /// Runs the project import and then every area import against one shared context, each
        /// timed with "Import" or "Import from Archive" as the log context. After the last step it
        /// raises ProjectImported.
        /// </summary>
        private Project ImportProjectInternal(ProjectExportModel model, IProjectImportContext importContext, List<string> warnings, bool fromArchive = false)
        {
            var context = fromArchive
                ? "Import from Archive"
                : "Import";
            
            // These unit-of-work flags are set before any area is written and are not restored
            // here, so they remain in effect on UnitOfWork after this method returns.
            UnitOfWork.SuppressCalculations = true;
            UnitOfWork.DeferSave = false;
            UnitOfWork.SkipSettingLastModifiedDate = true;

            Project proj;
            if (fromArchive)
            {
                // Repeats the Id check for the archive path, so this method holds the rule even if
                // called other than through ImportFromArchive.
                if (model.Id == null)
                {
                    throw new InvalidOperationException($"Attempting to import Project: {model.Name} from Archive, but the Project does not have an Id.");
                }

                // The archive path recreates the project under its stored Id. Security import and
                // adding archived data both happen only on the other path.
                proj = ExecuteOperation(() => _projectImportExport.ImportFromArchived(importContext, model.Id.Value), context, "Project");
            }
            else
            {
                // On a normal import the project is created first, then its security
                // configuration. The remaining areas below run on both paths.
                proj = ExecuteOperation(() => _projectImportExport.Import(importContext), context, "Project");
                ExecuteOperation(() => _projectSecurityImportExportDomainService.Import(importContext), context, "Project Security");
                // If the imported project is marked archived, the archived bytes carried in the
                // model are stored against the new project's Id.
                if (proj.IsArchived)
                {
                    _archiveProjectsRepository.Add(proj.Id, model.ArchivedData);
                }
            }

            // From here every area runs in this fixed order on both paths, all reading from the
            // same importContext. Resource templates, folders and resources come before the
            // matrices and schedules listed after them.
            ExecuteOperation(() => _carbonFactorImportExportDomainService.Import(importContext), context, "Carbon Factors");
            ExecuteOperation(() => _carbonProfileImportExportDomainService.Import(importContext), context, "Carbon Profiles");
            ExecuteOperation(() => _itemNoteImportExportDomainService.Import(importContext), context, "Item Notes");
            ExecuteOperation(() => _projectNoteImportExportDomainService.Import(importContext), context, "Project Notes");
            ExecuteOperation(() => _projectPolicyImportExportDomainService.Import(importContext), context, "Project Policies");

            ExecuteOperation(() => _globalDefinesImportExport.Import(importContext), context, "Global Defines");
            ExecuteOperation(() => _marginImportExport.Import(importContext), context, "Margins");
            ExecuteOperation(() => _resourceCalculationTemplateImportExportDomainService.Import(importContext), context, "Resource Calculation Templates");
            ExecuteOperation(() => _resourceFolderImportExportDomainService.Import(importContext), context, "Resource Category Folders");
            ExecuteOperation(() => _resourceScheduleImportExport.Import(importContext), context, "Resources");

            ExecuteOperation(() => _matrixImportExportDomainService.Import(importContext), context, "Matrices");
            ExecuteOperation(() => _directCostScheduleImportExportDomainService.Import(importContext), context, "Direct Cost Schedule");
            ExecuteOperation(() => _overheadCostScheduleImportExportDomainService.Import(importContext), context, "Overhead Cost Schedule");
            ExecuteOperation(() => _spreadGroupsImportExportDomainService.Import(importContext), context, "Spread Groups");
            ExecuteOperation(() => _codeSetImportExport.Import(importContext), context, "Code Sets");
            ExecuteOperation(() => _cashFlowScenarioImportExportDomainService.Import(importContext), context, "Cash Flow Scenarios");
            ExecuteOperation(() => _quotationComparisonImportExportDomainService.Import(importContext), context, "Quotation Comparisons");
            ExecuteOperation(() => _takeOffSetImportExport.Import(importContext), context, "Take Off Sets");
            ExecuteOperation(() => _subcontractorComparisonImportExportDomainService.Import(importContext), context, "Subcontractor Comparisons");
            ExecuteOperation(() => _metricImportExportDomainService.Import(importContext), context, "Metrics");
            ExecuteOperation(() => _todoListImportExportDomainService.Import(importContext), context, "To Do List");
            ExecuteOperation(() => _projectAttachmentImportExportDomainService.Import(importContext), context, "Project Attachments");
            ExecuteOperation(() => _projectSavePointsImportExportDomainService.Import(importContext), context, "Project Save Points");

            // Raised only after every step has finished. If any step throws, no ProjectImported
            // fact is raised for the project.
            DomainFacts.Raise(new ProjectImported(proj.Id));

            return proj;
        }

        /// <summary>
        /// Runs action inside a timed log scope labelled "{description} - {context}". Call sites
        /// pass the direction first and the area second, so a call with "Import" and "Margins" is
        /// logged as "Import - Margins". The using disposes the scope when the action returns or
        /// throws.
        /// </summary>
        private void ExecuteOperation(Action action, string description, string context) 
        {
            using var _ = Log.Logger.BeginTimedOperation($"{description} - {context}", null, LogEventLevel.Verbose, null, LogEventLevel.Warning,
                BeginningOperationMessage, CompletedOperationMessage, ExceededOperationMessage);
            action.Invoke();
        }

        /// <summary>
        /// Same timing as the void overload, but passes the action's result back. Every Export step
        /// and the project import use this overload.
        /// </summary>
        private T ExecuteOperation<T>(Func<T> action, string description, string context)
        {
            using var _ = Log.Logger.BeginTimedOperation($"{description} - {context}", null, LogEventLevel.Verbose, null, LogEventLevel.Warning,
                BeginningOperationMessage, CompletedOperationMessage, ExceededOperationMessage);
            return action.Invoke();
        }

        /// <summary>
        /// Returns true only when attachments were requested and the query reports that all of the
        /// project's attachments exist. The query runs even when withAttachments is already false.
        /// </summary>
        private bool ExportWithAttachments(bool withAttachments, Guid projectId)
        {
            AllAttachmentsExistResponse attachmentsExistResponse =
                _projectAttachmentQueryDomainService.AllAttachmentsExist(new RequestBase<AllAttachmentsExistRequest>(new AllAttachmentsExistRequest { ProjectId = projectId }, _currentContext));
            return withAttachments && attachmentsExistResponse.AllAttachmentsExist;
        }
    }
}
