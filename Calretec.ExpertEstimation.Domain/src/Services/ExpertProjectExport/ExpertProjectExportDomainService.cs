/*
 * Gathers one project's stored aggregates and turns them into an export model. These include cost
 * schedules and their calculation results, margin data, global defines, resource schedule data,
 * spread results and cash flow resource usage, plus code set and cash flow scenario data when
 * those ids are given. ExportProject loads everything into an ExpertProjectExportContext and runs
 * a fixed sequence of mappers that fill that context's ExportModel. ExportProjectAsXml first
 * checks the project password, then calls ExportProject and serializes the model with
 * DataContractSerializer into ASCII-encoded XML bytes. GetExpertProjectExportOptions lists the
 * code sets and the active cash flow scenario whose ids a caller can pass back to the export
 * methods, and ValidateProjectForExport returns the messages of an export check. No method keeps
 * state between calls; each reads the aggregates afresh through the injected repositories and
 * query services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator;
using Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using Calretec.ExpertEstimation.Domain.Checks;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using MarginSettings = Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate.MarginSettings;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport
{
    /// <summary>
    /// Export service whose public methods each take a project id and read that project's
    /// aggregates; the unit of work is handed only to the base class.
    /// </summary>
    public class ExpertProjectExportDomainService : DomainServiceThatWritesAggregates, IExpertProjectExportDomainService
    {
        /// <summary>
        /// Repositories that load the project's aggregates by project id; every load in this class
        /// passes true as the second argument.
        /// </summary>
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly IMarginResultsRepository _marginResultsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IMarginSettingsRepository _marginSettingsRepository;
        /// <summary>
        /// Query services that return cost estimates and their calculation results as dictionaries
        /// keyed by Guid; these calls pass false as the second argument, unlike the repository
        /// loads.
        /// </summary>
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _directCostEstimateCalculationResultsQueryDomainService;
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _overheadCostEstimateCalculationResultsQueryDomainService;
        private readonly ICodeAllocationCalculatorDomainService _codeAllocationCalculatorDomainService;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IGlobalDefineListRepository _globalDefineRepository;
        private readonly IResourceScheduleRepository _resourceRepository;
        private readonly ICodeSetAllocationsRepository _codeSetAllocationsRepository;
        private readonly ICashFlowResultsRepository _cashFlowResultsRepository;
        private readonly ISpreadResultsRepository _spreadResultsRepository;
        private readonly ICashFlowResourceUsageRepository _cashFlowResourceUsageRepository;

        /// <summary>
        /// Mappers that each receive the shared export context and write their part of the export
        /// model; ExportProject calls them in a fixed order.
        /// </summary>
        private readonly IProjectMapper _projectMapper;
        private readonly ICodeMapper _codeMapper;
        private readonly IResourceMapper _resourceMapper;
        private readonly ICashFlowMapper _cashFlowMapper;
        private readonly IDirectCostScheduleItemMapper _directCostScheduleItemMapper;
        private readonly IOverheadCostScheduleItemMapper _overheadCostScheduleItemMapper;
        private readonly IGlobalDefineMapper _globalDefineMapper;
        private readonly IRiskOpportunityItemMapper _riskOpportunityItemMapper;
        private readonly IPreAdjustmentItemMapper _preAdjustmentItemMapper;
        private readonly IPostAdjustmentItemMapper _postAdjustmentItemMapper;
        private readonly ICashFlowScenarioOptionsMapper _cashFlowScenarioOptionsMapper;
        private readonly IDirectCostItemSpreadMapper _directCostItemSpreadMapper;
        private readonly IDirectCostCostEstimateMapper _directCostCostEstimateMapper;
        private readonly IOverheadCostCostEstimateMapper _overheadCostCostEstimateMapper;
        private readonly IGroupResourceCostEstimateMapper _groupResourceCostEstimateMapper;
        private readonly ICashFlowItemValuePerDayMapper _cashFlowItemValuePerDayMapper;
        
        /// <summary>
        /// Stores every injected dependency as it is, with no null checks, so a missing dependency
        /// only fails when a method first uses it.
        /// </summary>
        public ExpertProjectExportDomainService(IUnitOfWork unitOfWork,
            ICodeSetRepository codeSetRepository,
            ICashFlowScenariosRepository cashFlowScenariosRepository,
            IProjectRepository projectRepository,
            IMarginResultsRepository marginResultsRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IMarginSettingsRepository marginSettingsRepository,
            IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService,
            IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService,
            IDirectCostEstimateCalculationResultsQueryDomainService directCostEstimateCalculationResultsQueryDomainService,
            IOverheadCostEstimateCalculationResultsQueryDomainService overheadCostEstimateCalculationResultsQueryDomainService,
            ICodeAllocationCalculatorDomainService codeAllocationCalculatorDomainService,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IGlobalDefineListRepository globalDefineRepository,
            IResourceScheduleRepository resourceRepository,
            ICodeSetAllocationsRepository codeSetAllocationsRepository,
            ICashFlowResultsRepository cashFlowResultsRepository,
            ISpreadResultsRepository spreadResultsRepository,
            ICashFlowResourceUsageRepository cashFlowResourceUsageRepository,
            IProjectMapper projectMapper,
            ICodeMapper codeMapper,
            IResourceMapper resourceMapper,
            ICashFlowMapper cashFlowMapper,
            IDirectCostScheduleItemMapper directCostScheduleItemMapper,
            IOverheadCostScheduleItemMapper overheadCostScheduleItemMapper,
            IGlobalDefineMapper globalDefineMapper,
            IRiskOpportunityItemMapper riskOpportunityItemMapper,
            IPreAdjustmentItemMapper preAdjustmentItemMapper,
            IPostAdjustmentItemMapper postAdjustmentItemMapper,
            ICashFlowScenarioOptionsMapper cashFlowScenarioOptionsMapper,
            IDirectCostItemSpreadMapper directCostItemSpreadMapper,
            IDirectCostCostEstimateMapper directCostCostEstimateMapper,
            IOverheadCostCostEstimateMapper overheadCostCostEstimateMapper,
            IGroupResourceCostEstimateMapper groupResourceCostEstimateMapper,
            ICashFlowItemValuePerDayMapper cashFlowItemValuePerDayMapper) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
            _projectRepository = projectRepository;
            _marginResultsRepository = marginResultsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _marginSettingsRepository = marginSettingsRepository;
            _directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
            _overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;
            _directCostEstimateCalculationResultsQueryDomainService = directCostEstimateCalculationResultsQueryDomainService;
            _overheadCostEstimateCalculationResultsQueryDomainService = overheadCostEstimateCalculationResultsQueryDomainService;
            _codeAllocationCalculatorDomainService = codeAllocationCalculatorDomainService;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _globalDefineRepository = globalDefineRepository;
            _resourceRepository = resourceRepository;
            _codeSetAllocationsRepository = codeSetAllocationsRepository;
            _cashFlowResultsRepository = cashFlowResultsRepository;
            _spreadResultsRepository = spreadResultsRepository;
            _cashFlowResourceUsageRepository = cashFlowResourceUsageRepository;

            _projectMapper = projectMapper;
            _codeMapper = codeMapper;
            _resourceMapper = resourceMapper;
            _cashFlowMapper = cashFlowMapper;
            _directCostScheduleItemMapper = directCostScheduleItemMapper;
            _overheadCostScheduleItemMapper = overheadCostScheduleItemMapper;
            _globalDefineMapper = globalDefineMapper;
            _riskOpportunityItemMapper = riskOpportunityItemMapper;
            _preAdjustmentItemMapper = preAdjustmentItemMapper;
            _postAdjustmentItemMapper = postAdjustmentItemMapper;
            _cashFlowScenarioOptionsMapper = cashFlowScenarioOptionsMapper;
            _directCostItemSpreadMapper = directCostItemSpreadMapper;
            _directCostCostEstimateMapper = directCostCostEstimateMapper;
            _overheadCostCostEstimateMapper = overheadCostCostEstimateMapper;
            _groupResourceCostEstimateMapper = groupResourceCostEstimateMapper;
            _cashFlowItemValuePerDayMapper = cashFlowItemValuePerDayMapper;
        }

        /// <summary>
        /// Builds the choices offered for an export: all code sets of the project and the currently
        /// active cash flow scenario, if any.
        /// </summary>
        public ExpertProjectExportOptionsResponse GetExpertProjectExportOptions(Guid projectId)
        {
            var codeSets = _codeSetRepository.GetForRead(projectId, true);
            var cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(projectId, true);

            // Code sets are sorted by name with the default string comparer; OrderBy is stable, so
            // code sets with equal names keep their repository order.
            var codeSetSelections = codeSets.Items.OrderBy(cs => cs.Name).Select(cs => new EntitySelectionDto
            {
                Id = cs.Id,
                Description = cs.Name
            }).ToList();

            // GetActiveScenario can yield null; then ActiveScenarioId is null and
            // ActiveScenarioName falls back to the literal "None".
            var activeScenario = cashFlowScenarios.GetActiveScenario();

            return new ExpertProjectExportOptionsResponse()
            {
                CodeSets = codeSetSelections,
                ActiveScenarioId = activeScenario?.Id,
                ActiveScenarioName = activeScenario?.Name ?? "None"
            };
        }

        /// <summary>
        /// Runs CanExportToExpertProjectCheck for the project and optional code set through
        /// DomainChecks and returns the messages the check collected.
        /// </summary>
        public ValidateProjectForExportToExpertProjectResponse ValidateProjectForExport(Guid projectId, Guid? codeSetId)
        {
            var exportCheck = new CanExportToExpertProjectCheck(projectId, codeSetId);
            DomainChecks.Check(exportCheck);

            return new ValidateProjectForExportToExpertProjectResponse()
            {
                ValidationMessages = exportCheck.Messages
            };
        }

        /// <summary>
        /// Loads every aggregate the mappers need, adds code set data only when codeSetId has a
        /// value and cash flow data only when cashFlowScenarioId has a value, then fills and
        /// returns the export model. The GST flags and the target type for other resource types are
        /// only passed through to the context for the mappers to use.
        /// </summary>
        public ExpertProjectExportModel ExportProject(Guid projectId, Guid? codeSetId, Guid? cashFlowScenarioId, ResourceType convertOtherResourceTypeTo, bool applyGst, bool includeGstInSellingRates)
        {
            Project project = _projectRepository.GetForRead(projectId, true);
            MarginResults marginResults = _marginResultsRepository.GetForRead(projectId, true);
            DirectCostSchedule directCostSchedule = _directCostScheduleRepository.GetForRead(projectId, true);
            DirectCostScheduleCalculationResults directCostScheduleResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId, true);
            OverheadCostSchedule overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId, true);
            OverheadCostScheduleCalculationResults overheadCostScheduleResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId, true);
            MarginSettings marginSettings = _marginSettingsRepository.GetForRead(projectId, true);
            // Both cost estimate dictionaries are keyed by Guid, which lets the mappers look
            // estimates up by id instead of scanning the schedules.
            IDictionary<Guid, IUpdatableCostEstimate> directCostEstimates =
                _directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId, false);

            IDictionary<Guid, IUpdatableCostEstimate> overheadCostEstimates =
                _overheadCostEstimatesQueryDomainService.GetCostEstimatesById(projectId, false);

            IDictionary<Guid, ICostEstimateCalculationResult> directCostEstimateCalculationResults =
                _directCostEstimateCalculationResultsQueryDomainService
                    .GetCostEstimateCalculationResultsById(projectId, false);

            IDictionary<Guid, ICostEstimateCalculationResult> overheadCostEstimateCalculationResults =
                _overheadCostEstimateCalculationResultsQueryDomainService
                    .GetCostEstimateCalculationResultsById(projectId, false);

            CashFlowResourceUsageResults cashFlowResourceUsage = _cashFlowResourceUsageRepository.GetForRead(projectId, true);

            GlobalDefines globalDefines = _globalDefineRepository.GetForRead(projectId, true);
            
            // These stay null when no code set is requested, and are passed to the context as null
            // in that case.
            ICodeSetCodeAllocationValue codeSetCodeAllocationValues = null;
            ICodeSet selectedCodeSet = null;
            ICodeSetAllocationResult selectedCodeSetResult = null;
            
            // A requested code set must exist and must already have allocation results; either gap
            // throws ExpertEstimationException before any mapping starts.
            if (codeSetId.HasValue)
            {
                // SingleOrDefault returns null for an unknown id, which is handled below, but
                // throws InvalidOperationException if two code sets share the id.
                selectedCodeSet = _codeSetRepository.GetForRead(projectId, true)
                    .Items
                    .SingleOrDefault(cs => cs.Id == codeSetId.Value);

                if (selectedCodeSet == null)
                {
                    throw new ExpertEstimationException($"Code Set does not exist with Id {codeSetId}");
                }

                // Looks up the stored allocation result for the code set; a code set that exists
                // but has no stored result stops the export with the code set's name in the
                // message.
                selectedCodeSetResult = _codeSetAllocationsRepository.GetForRead(projectId, true)
                    .Items
                    .SingleOrDefault(i => i.CodeSetId == codeSetId);

                if (selectedCodeSetResult == null)
                {
                    throw new ExpertEstimationException("No Code Set Results exist for Code Set " + selectedCodeSet.Name);
                }
                
                // Calculates code allocation resource usage for the selected code set with the
                // Export target. CancellationToken.None means this call cannot be cancelled, so a
                // long calculation runs to completion inside the export.
                codeSetCodeAllocationValues = _codeAllocationCalculatorDomainService.CalculateCodeSetResourceUsage(
                    projectId,
                    CancellationToken.None,
                    codeSetId.Value,
                    0,
                    CodeAllocationCalculationTarget.Export);
            }

            CashFlowResults cashFlowResults = null;
            CashFlowScenario cashFlowScenario = null;
            
            // When a scenario id is given, the matching scenario and the project's cash flow
            // results are loaded. An id that matches no scenario is not rejected here:
            // cashFlowScenario stays null while cashFlowResults is still loaded, and both go into
            // the context.
            if (cashFlowScenarioId.HasValue)
            {
                CashFlowScenarios cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(project.Id, true);

                // As with code sets, a duplicated scenario id makes SingleOrDefault throw rather
                // than pick one.
                cashFlowScenario = cashFlowScenarios.Scenarios
                    .SingleOrDefault(s => s.Id == cashFlowScenarioId.Value);

                cashFlowResults = _cashFlowResultsRepository.GetForRead(projectId, true);
            }

            // Resource schedule, its calculation results and spread results are loaded whatever
            // options were chosen.
            ResourceSchedule resourceSchedule = _resourceRepository.GetForRead(projectId, true);
            ResourceScheduleCalculationResults resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId, true);

            SpreadResults spreadResults = _spreadResultsRepository.GetForRead(projectId, true);

            // The context carries every loaded aggregate plus the caller's options to the mappers.
            // The last two arguments dereference spreadResults.ProjectSpreadResult and
            // cashFlowResourceUsage, so both aggregates must be present even when no cash flow
            // scenario is requested, or a NullReferenceException is thrown here.
            ExpertProjectExportContext exportContext = new ExpertProjectExportContext(
                projectId,
                codeSetId,
                cashFlowScenarioId,
                convertOtherResourceTypeTo,
                applyGst,
                includeGstInSellingRates,
                project,
                marginResults,
                globalDefines,
                selectedCodeSet,
                resourceSchedule,
                resourceScheduleCalculationResults,
                selectedCodeSetResult,
                directCostScheduleResults,
                overheadCostScheduleResults,
                cashFlowResults,
                directCostSchedule,
                overheadCostSchedule,
                directCostEstimates,
                overheadCostEstimates,
                directCostEstimateCalculationResults,
                overheadCostEstimateCalculationResults,
                codeSetCodeAllocationValues,
                marginSettings,
                cashFlowScenario,
                spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById,
                cashFlowResourceUsage.ItemsById.Values);
            
            // The mappers run one after another against the same context and return nothing; their
            // combined work is whatever they have put into exportContext.ExportModel.
            _projectMapper.MapProject(exportContext);
            _globalDefineMapper.MapGlobalDefines(exportContext);
            _codeMapper.MapCodes(exportContext);
            _resourceMapper.MapResources(exportContext);

            // Cost estimate mappers for group resources, direct costs and overheads run after
            // their schedule items are mapped; the cash flow mapper runs after the resource
            // mappers.
            _groupResourceCostEstimateMapper.MapCostEstimates(exportContext);
            _cashFlowMapper.MapCashFlow(exportContext);
            _directCostScheduleItemMapper.MapItems(exportContext);
            _directCostCostEstimateMapper.MapCostEstimates(exportContext);
            _overheadCostScheduleItemMapper.MapItems(exportContext);
            _overheadCostCostEstimateMapper.MapCostEstimates(exportContext);
            _riskOpportunityItemMapper.MapItems(exportContext);
            _preAdjustmentItemMapper.MapItems(exportContext);
            _postAdjustmentItemMapper.MapItems(exportContext);
            // The last three mappers cover cash flow scenario options, direct cost item spreads
            // and per-day cash flow values, using the scenario and spread data placed in the
            // context above.
            _cashFlowScenarioOptionsMapper.Map(exportContext);
            _directCostItemSpreadMapper.Map(exportContext);
            _cashFlowItemValuePerDayMapper.Map(exportContext);

            // The returned model is the one object all the mappers above have filled.
            return exportContext.ExportModel;
        }

        /// <summary>
        /// Password-protected entry point that returns the export as XML bytes instead of the model
        /// object.
        /// </summary>
        public ExportToExpertProjectResponse ExportProjectAsXml(Guid projectId, Guid? codeSetId, Guid? cashFlowScenarioId, ResourceType convertOtherResourceTypeTo, string password, bool applyGst, bool includeGstInSellingRates)
        {
            // The project is loaded here only to check the password; ExportProject loads it again
            // by the same id.
            Project project = _projectRepository.GetForRead(projectId, true);

            // The password is checked before any other aggregate is loaded, so a wrong password
            // throws without doing the export work.
            bool isPasswordCorrect = project.IsPassword(password);
            if (!isPasswordCorrect)
            {
                throw new ExpertEstimationException($"Could not export project. The password provided for the project is invalid.");
            }

            // All option arguments except the password are passed straight through, so this result
            // matches what ExportProject alone would build.
            ExpertProjectExportModel exportModel = ExportProject(projectId, codeSetId, cashFlowScenarioId, convertOtherResourceTypeTo, applyGst, includeGstInSellingRates);

            // DataContractSerializer writes the model according to its data contract attributes;
            // the root element follows the ExpertProjectExportModel contract.
            DataContractSerializer serializer = new DataContractSerializer(typeof(ExpertProjectExportModel));

            // The XML is built in memory and copied out as a byte array, so the whole export is
            // held in memory at once.
            using (MemoryStream stream = new MemoryStream())
            {
                // With ASCII encoding the XML declaration names us-ascii, and XmlWriter writes
                // characters outside ASCII in text content as numeric character references.
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = System.Text.Encoding.ASCII
                };

                byte[] exportData;
                // Disposing the writer flushes its buffered output into the stream, so the bytes
                // must be read after this block. CloseOutput is false by default in
                // XmlWriterSettings, so the stream stays open for the read.
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    serializer.WriteObject(writer, exportModel);
                }

                // ToArray copies the whole stream content regardless of the current position, so
                // no rewind is needed before it.
                exportData = stream.ToArray();

                // The response holds only the serialized bytes; any file naming or delivery is
                // left to the caller.
                return new ExportToExpertProjectResponse
                {
                    ExportData = exportData
                };
            }
        }
    }
}
