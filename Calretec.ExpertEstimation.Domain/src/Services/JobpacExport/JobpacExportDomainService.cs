/*
 * Produces a project's data as a CSV export and supports the screens that lead up to it.
 * GetJobpacExportOptions lists the project's code sets and resource category folders for the
 * caller to pick from, and ValidateProjectForExport runs an export check and returns its messages.
 * ExportProject checks the project password and then calls ExportProjectInternal, which reads
 * every schedule, calculation result, cost estimate, spread result and the chosen code set into
 * one context and has the project mapper turn it into rows. ExportProject then writes one summary
 * line followed by those rows to an in-memory UTF-8 CSV and returns the bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.CalculationResultAggregates;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.ImportExport.Jobpac;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using CsvConfiguration = CsvHelper.Configuration.CsvConfiguration;

namespace Calretec.ExpertEstimation.Domain.Services.JobpacExport
{
    /// <summary>
    /// Every repository here is used only through GetForRead, so none of these methods changes an
    /// aggregate even though the base type is meant for services that write them.
    /// </summary>
    public class JobpacExportDomainService : DomainServiceThatWritesAggregates, IJobpacExportDomainService
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IDirectCostEstimateAggregateRepository _directCostEstimateAggregateRepository;
        private readonly IOverheadCostEstimateAggregateRepository _overheadCostEstimateAggregateRepository;
        private readonly IDirectCostEstimateCalculationResultsAggregateRepository _directCostEstimateCalculationResultsAggregateRepository;
        private readonly IOverheadCostEstimateCalculationResultsAggregateRepository _overheadCostEstimateCalculationResultsAggregateRepository;
        /// <summary>
        /// Supplies the moment stamped into the header row; whatever offset it returns is formatted
        /// as given, with no conversion to UTC.
        /// </summary>
        private readonly Func<DateTimeOffset> _currentDateTime;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IProjectMapper _projectMapper;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        private readonly IProjectRepository _projectRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly ISpreadResultsRepository _spreadResultsRepository;

        /// <summary>
        /// Only stores its dependencies. There are no null checks, so a missing dependency fails
        /// only when a method first uses it.
        /// </summary>
        public JobpacExportDomainService(IUnitOfWork unitOfWork,
            IResourceDtoDomainService resourceDtoDomainService,
            IProjectRepository projectRepository,
            ICodeSetRepository codeSetRepository,
            IProjectMapper projectMapper,
            Func<DateTimeOffset> currentDateTime,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            ISpreadResultsRepository spreadResultsRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository,
            IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository,
            IDirectCostEstimateCalculationResultsAggregateRepository directCostEstimateCalculationResultsAggregateRepository,
            IOverheadCostEstimateCalculationResultsAggregateRepository overheadCostEstimateCalculationResultsAggregateRepository)
            : base(unitOfWork)
        {
            _resourceDtoDomainService = resourceDtoDomainService;
            _projectRepository = projectRepository;
            _codeSetRepository = codeSetRepository;
            _projectMapper = projectMapper;
            _currentDateTime = currentDateTime;
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _spreadResultsRepository = spreadResultsRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _directCostEstimateAggregateRepository = directCostEstimateAggregateRepository;
            _overheadCostEstimateAggregateRepository = overheadCostEstimateAggregateRepository;
            _directCostEstimateCalculationResultsAggregateRepository = directCostEstimateCalculationResultsAggregateRepository;
            _overheadCostEstimateCalculationResultsAggregateRepository = overheadCostEstimateCalculationResultsAggregateRepository;
        }

        public GetJobpacExportOptionsResponse GetJobpacExportOptions(Guid projectId)
        {
            // Options are sorted by code set name and reduced to an id and a display name, which
            // is all the caller needs to send back as codeSetId.
            var codeSetOptions = _codeSetRepository.GetForRead(projectId).Items.OrderBy(cs => cs.Name)
                .Select(cs => new EntitySelectionDto()
                {
                    Id = cs.Id,
                    Description = cs.Name
                }).ToArray();

            // Folders come from the resource schedule's category folders, converted by the
            // resource DTO service, so the caller can map them to categories for
            // typeCategoryMapping.
            var folders = _resourceDtoDomainService.ToDtos(projectId,
                _resourceScheduleRepository.GetForRead(projectId).CategoryFolders);

            var options = new JobpacExportOptionsDto()
            {
                CodeSets = codeSetOptions,
                Folders = folders
            };

            return new GetJobpacExportOptionsResponse()
            {
                Options = options
            };
        }

        public ValidateProjectForExportToJobpacResponse ValidateProjectForExport(Guid projectId,
            JobpacExportValidationDto validationDto)
        {
            // The check is built with the caller's choices so that it validates this particular
            // export and not just the project.
            var check = new CanExportToJobpacCheck(projectId, validationDto);

            DomainChecks.Check(check);

            // Messages are read after the check has run, so they hold whatever the check gathered.
            return new ValidateProjectForExportToJobpacResponse()
            {
                ValidationMessages = check.Messages
            };
        }

        /// <summary>
        /// ExportProject reaches this method only after checking the password, but it is public and
        /// performs no password check of its own. It loads all the project data it needs before
        /// mapping, so the mapper works only from the context.
        /// </summary>
        public JobpacExportModel ExportProjectInternal(Guid projectId, Guid? codeSetId,
            Dictionary<Guid, string> typeCategoryMapping)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            var resourceScheduleCalculationResults =
                _resourceScheduleCalculationResultsRepository.GetForRead(projectId);

            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId);
            var directCostScheduleCalculationResults =
                _directCostScheduleCalculationResultsRepository.GetForRead(projectId);

            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId);
            var overheadCostScheduleCalculationResults =
                _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);

            var spread = _spreadResultsRepository.GetForRead(projectId);

            var codeSets = _codeSetRepository.GetForRead(projectId);

            // cost estimates and calculation results
            var directCostEstimateAggregate = _directCostEstimateAggregateRepository.GetForRead(projectId);
            var overheadCostEstimateAggregate = _overheadCostEstimateAggregateRepository.GetForRead(projectId);

            // The explicit Concat type argument widens direct cost estimates to the shared
            // interface so both kinds form one sequence. The sequence is lazy and is enumerated
            // only when the context or mapper reads it.
            var allCostEstimates = directCostEstimateAggregate.ItemsById.Values
                .Concat<IUpdatableCostEstimate>(overheadCostEstimateAggregate.ItemsById.Values);

            var directCostEstimateCalculationResultsAggregate =
                _directCostEstimateCalculationResultsAggregateRepository.GetForRead(projectId);
            var overheadCostEstimateCalculationResultsAggregate =
                _overheadCostEstimateCalculationResultsAggregateRepository.GetForRead(projectId);

            // Same widening for calculation results, so direct and overhead results are handed
            // over together.
            var allCostEstimateCalculationResults = directCostEstimateCalculationResultsAggregate.ItemsById.Values
                .Concat<ICostEstimateCalculationResult>(overheadCostEstimateCalculationResultsAggregate.ItemsById
                    .Values);
            

            // Only the direct cost schedule item spreads from the project-level spread result are
            // passed on. A null codeSetId gives a null code set. A given id must match exactly one
            // of the project's code sets, or Single throws InvalidOperationException.
            var context = new JobpacExportContext(resourceSchedule.ItemsById.Values,
                resourceScheduleCalculationResults.ItemsById.Values,
                directCostSchedule.ItemsById.Values,
                directCostScheduleCalculationResults.ItemsById.Values,
                overheadCostSchedule.ItemsById.Values,
                overheadCostScheduleCalculationResults.ItemsById.Values,
                allCostEstimates,
                allCostEstimateCalculationResults, 
                spread.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById,
                codeSetId.HasValue
                    ? codeSets.Items.Single(cs => cs.Id == codeSetId.Value)
                    : null,
                typeCategoryMapping);

            // The mapper builds the model whose Rows ExportProject writes after its own header
            // line.
            var model = _projectMapper.Map(context);

            return model;
        }

        public JobpacExportResponse ExportProject(Guid projectId, Guid? codeSetId,
            Dictionary<Guid, string> typeCategoryMapping, string exportFilePath, string serverName, string password)
        {
            var project = _projectRepository.GetForRead(projectId);

            // Need to double check the password here
            // Some end users will not use the client, which verifies the password initially
            if (!project.IsPassword(password))
            {
                // Thrown before anything is written, so the caller gets no partial file.
                throw new ExpertEstimationException("Could not export project. The password provided for the project is invalid.");
            }

            var model = ExportProjectInternal(projectId, codeSetId, typeCategoryMapping);
            
            // The whole CSV is built in memory and returned as one byte array, so memory use grows
            // with the number of rows.
            using (var stream = new MemoryStream())
            {
                // Encoding.UTF8 makes the StreamWriter write the UTF-8 byte order mark at the
                // start of the output.
                using (var streamWriter = new StreamWriter(stream, System.Text.Encoding.UTF8))
                {
                    // No column-name line is written; the first line is the summary row from
                    // CreateHeaderRow.
                    var hasHeaderRecord = false;
                    // Whitespace is trimmed around fields and inside quoted fields.
                    var trimOptions = TrimOptions.Trim | TrimOptions.InsideQuotes;
                    var configuration = new CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture)
                    {
                        HasHeaderRecord = hasHeaderRecord,
                        TrimOptions = trimOptions,
                        IgnoreBlankLines = false
                    };

                    var csvWriter = new CsvWriter(streamWriter, configuration, false);
                
                    // Write header row
                    csvWriter.Context.RegisterClassMap<JobpacExportRowModelClassMap>();
                
                    var headerRow = CreateHeaderRow(projectId, exportFilePath, serverName);

                    // The summary row is an ordinary row model with only Description set. Because
                    // that text contains commas, the writer quotes it, and the summary stays one
                    // field in the first column.
                    csvWriter.WriteRecord(headerRow);
                    // Ends the summary line. Without this the first data row would continue on the
                    // same line.
                    csvWriter.NextRecord();

                    csvWriter.WriteRecords(model.Rows);
                    // Pushes the CSV writer's buffered text through the StreamWriter into the
                    // MemoryStream before the writer is disposed.
                    csvWriter.Flush();
                }

                // Read after the StreamWriter has closed the MemoryStream; ToArray still returns
                // the contents of a closed MemoryStream.
                return new JobpacExportResponse()
                {
                    ExportData = stream.ToArray()
                };
            }
        }

        /// <summary>
        /// Builds the first line of the file from the project name, the export path, the current
        /// date and time, and the server name, in that order.
        /// </summary>
        private JobpacExportRowModel CreateHeaderRow(Guid projectId, string exportFilePath, string serverName)
        {
            // Reads the project a second time, separately from the read in ExportProject, only to
            // get its name.
            var projectName =
                _projectRepository.GetForRead(projectId).Name;

            var utcDateTimeNow = _currentDateTime();

            // The / and : in these custom formats are the current culture's date and time
            // separators, and ToString is called without a culture, so the output follows the
            // thread's culture. HH is the 24-hour clock.
            var formattedDate = utcDateTimeNow.ToString("dd/MM/yyyy");
            var formattedTime = utcDateTimeNow.ToString("HH:mm:ss");

            var headerRow = new JobpacExportRowModel()
            {
                Description =
                    $"{projectName},{exportFilePath},{formattedDate},{formattedTime},{serverName}",
            }; 

            return headerRow;
        }
    }
}
