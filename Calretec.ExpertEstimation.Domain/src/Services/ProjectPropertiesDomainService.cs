/*
 * Reads and updates the settings of an estimation project: details, tax, resources and policies,
 * currencies, cash-flow calendars, spread and rounding, margins, dates, message levels, workflow,
 * linked projects, locking, passwords and user-defined columns. Reads load aggregates with
 * GetForRead and pass them to one DTO mapping service per section. Writes load the project with
 * GetForWrite in the shared UnitOfWork, change it, and raise domain facts so other parts of the
 * system can react. UpdateProjectDetails runs the section updaters in a fixed order and gathers
 * the rejection messages some of them return. Checks on calendars and currencies run through
 * DomainChecks before anything that other data might still reference is removed.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Checks.Calendars;
using Calretec.ExpertEstimation.Domain.Checks.Currencies;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectPoliciesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Facts.Project.Dates;
using Calretec.ExpertEstimation.Domain.Facts.Project.ProjectMessages;
using Calretec.ExpertEstimation.Domain.Facts.Project.Workflow;
using Calretec.ExpertEstimation.Domain.Facts.ProjectPolicies;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectProperties;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Domain.Translation.UserDefinedColumns;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.EqualityComparers;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using DomainProjectPoliciesFacts = Calretec.ExpertEstimation.Domain.Facts.ProjectPolicies;
using WorkflowOptions = Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate.WorkflowOptions;

namespace Calretec.ExpertEstimation.Domain.Services
{
    /// <summary>
    /// Every write method enlists the aggregates it changes in the UnitOfWork supplied through the
    /// base constructor. Changes are therefore committed, or dropped, together by whoever owns that
    /// unit of work.
    /// </summary>
    public class ProjectPropertiesDomainService : DomainServiceThatWritesAggregates, IProjectPropertiesDomainService
	{
		/// <summary>
		/// Used both for read-only loads and for loads into the UnitOfWork, depending on whether
		/// the method changes the project.
		/// </summary>
		private readonly IProjectRepository _projectRepository;
		private readonly ICurrencyQueryDomainService _currencyQueryDomainService;
		/// <summary>
		/// Supplies the lists of all projects and project ids that linked-project validation and
		/// linking check against.
		/// </summary>
		private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
		private readonly IProjectPropertiesDetailsDtoDomainService _projectPropertiesDetailsDtoDomainService;
		private readonly IProjectPropertiesDatesDtoDomainService _projectPropertiesDateDtoDomainService;
		private readonly IProjectPropertiesSpreadDtoDomainService _projectPropertiesSpreadDtoDomainService;
		private readonly IProjectPropertiesCalculationsDtoDomainService _projectPropertiesCalculationsDtoDomainService;
		private readonly IProjectPropertiesCashFlowDtoDomainService _projectPropertiesCashFlowDtoDomainService;
		private readonly IProjectPropertiesCurrencyDtoDomainService _projectPropertiesCurrencyDtoDomainService;
		private readonly IProjectPropertiesDisplayDtoDomainService _projectPropertiesDisplayDtoDomainService;
		private readonly IProjectPropertiesLinkedProjectsDtoDomainService _projectPropertiesLinkedProjectsDtoDomainService;
		private readonly IProjectPropertiesOpeningNoteDtoDomainService _projectPropertiesOpeningNoteDtoDomainService;
		private readonly IProjectPropertiesResourcesDtoDomainService _projectPropertiesResourcesDtoDomainService;
		private readonly IProjectPropertiesTermsAndConditionsDtoDomainService _projectPropertiesTermsAndConditionsDtoDomainService;
		private readonly IProjectPropertiesTaxInformationDtoDomainService _projectPropertiesTaxInformationDtoDomainService;
		private readonly IProjectPropertiesSchedulesDtoDomainService _projectPropertiesSchedulesDtoDomainService;
		private readonly IProjectPropertiesProjectMessagesDtoDomainService _projectPropertiesProjectMessagesDtoDomainService;
		/// <summary>
		/// Source of the known project message types and their default levels, used when mapping
		/// message settings and when deciding what to store.
		/// </summary>
		private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
		private readonly IProjectPropertiesWorkflowDtoDomainService _projectPropertiesWorkflowDtoDomainService;
		private readonly IServerConfigurationDomainService _serverConfigurationDomainService;
		private readonly IProjectResultRepository _projectResultRepository;
		private readonly IProjectPoliciesRepository _projectPoliciesRepository;
		private readonly IMarginSettingsRepository _marginSettingsRepository;
		/// <summary>
		/// Receives margin changes from the calculation section, together with the project's
		/// summary lock id and the client id, and reports whether the save was accepted.
		/// </summary>
		private readonly IMarginUpdateDomainService _marginUpdateDomainService;

		/// <summary>
		/// All collaborators are injected; the base class keeps the unit of work that the
		/// GetForWrite calls below pass on.
		/// </summary>
		public ProjectPropertiesDomainService(IUnitOfWork unitOfWork,
		                             IProjectRepository projectRepository, 
		                             IProjectPoliciesRepository projectPoliciesRepository, 
		                             ICurrencyQueryDomainService currencyQueryDomainService,
									 IProjectScheduleQueryDomainService projectScheduleQueryDomainService,
									 IProjectPropertiesDetailsDtoDomainService projectPropertiesDetailsDtoDomainService,
									 IProjectPropertiesDatesDtoDomainService projectPropertiesDateDtoDomainService,
									 IProjectPropertiesSpreadDtoDomainService projectPropertiesSpreadDtoDomainService,
									 IProjectPropertiesCalculationsDtoDomainService projectPropertiesCalculationsDtoDomainService,
									 IProjectPropertiesCashFlowDtoDomainService projectPropertiesCashFlowDtoDomainService,
									 IProjectPropertiesCurrencyDtoDomainService projectPropertiesCurrencyDtoDomainService,
									 IProjectPropertiesDisplayDtoDomainService projectPropertiesDisplayDtoDomainService,
									 IProjectPropertiesLinkedProjectsDtoDomainService projectPropertiesLinkedProjectsDtoDomainService,
									 IProjectPropertiesOpeningNoteDtoDomainService projectPropertiesOpeningNoteDtoDomainService,
									 IProjectPropertiesResourcesDtoDomainService projectPropertiesResourcesDtoDomainService,
									 IProjectPropertiesTermsAndConditionsDtoDomainService projectPropertiesTermsAndConditionsDtoDomainService,
									 IProjectPropertiesTaxInformationDtoDomainService projectPropertiesTaxInformationDtoDomainService,
									 IProjectPropertiesSchedulesDtoDomainService projectPropertiesSchedulesDtoDomainService,
									 IProjectPropertiesProjectMessagesDtoDomainService projectPropertiesProjectMessagesDtoDomainService,
									 IProjectMessageManagementDomainService projectMessageManagementDomainService,
									 IProjectPropertiesWorkflowDtoDomainService projectPropertiesWorkflowDtoDomainService,
									 IServerConfigurationDomainService serverConfigurationDomainService,
									 IProjectResultRepository projectResultRepository,
									 IMarginSettingsRepository marginSettingsRepository,
									 IMarginUpdateDomainService marginUpdateDomainService)
			: base(unitOfWork)
		{
			_projectRepository = projectRepository;
		    _projectPoliciesRepository = projectPoliciesRepository;
			_currencyQueryDomainService = currencyQueryDomainService;
			_projectScheduleQueryDomainService = projectScheduleQueryDomainService;
			_projectPropertiesDetailsDtoDomainService = projectPropertiesDetailsDtoDomainService;
			_projectPropertiesDateDtoDomainService = projectPropertiesDateDtoDomainService;
			_projectPropertiesSpreadDtoDomainService = projectPropertiesSpreadDtoDomainService;
			_projectPropertiesCalculationsDtoDomainService = projectPropertiesCalculationsDtoDomainService;
			_projectPropertiesCashFlowDtoDomainService = projectPropertiesCashFlowDtoDomainService;
			_projectPropertiesCurrencyDtoDomainService = projectPropertiesCurrencyDtoDomainService;
			_projectPropertiesDisplayDtoDomainService = projectPropertiesDisplayDtoDomainService;
			_projectPropertiesLinkedProjectsDtoDomainService = projectPropertiesLinkedProjectsDtoDomainService;
			_projectPropertiesOpeningNoteDtoDomainService = projectPropertiesOpeningNoteDtoDomainService;
			_projectPropertiesResourcesDtoDomainService = projectPropertiesResourcesDtoDomainService;
			_projectPropertiesTermsAndConditionsDtoDomainService = projectPropertiesTermsAndConditionsDtoDomainService;
			_projectPropertiesTaxInformationDtoDomainService = projectPropertiesTaxInformationDtoDomainService;
			_projectPropertiesSchedulesDtoDomainService = projectPropertiesSchedulesDtoDomainService;
			_projectPropertiesProjectMessagesDtoDomainService = projectPropertiesProjectMessagesDtoDomainService;
			_projectMessageManagementDomainService = projectMessageManagementDomainService;
			_projectPropertiesWorkflowDtoDomainService = projectPropertiesWorkflowDtoDomainService;
			_serverConfigurationDomainService = serverConfigurationDomainService;
	        _projectResultRepository = projectResultRepository;
			_marginSettingsRepository = marginSettingsRepository;
			_marginUpdateDomainService = marginUpdateDomainService;

			_projectPoliciesRepository = projectPoliciesRepository;
        }

        /// <summary>
        /// Read-only path: every aggregate is loaded with GetForRead, so nothing here joins the
        /// UnitOfWork.
        /// </summary>
        public GetProjectPropertiesResponse GetAllProjectProperties(Guid projectId)
		{
			var project = _projectRepository.GetForRead(projectId);
	        var projectResult = _projectResultRepository.GetForRead(projectId);
			var currencies = _currencyQueryDomainService.GetCurrencies();
			var knownProjectMessageTypes = _projectMessageManagementDomainService.GetKnownProjectMessageTypesAndDefaultLevels();
			// Margin settings come from their own repository and not from the project; only their
			// ProjectMarginSettings.Margins reach the calculations section.
			var marginSettings = _marginSettingsRepository.GetForRead(projectId);

			// Each section DTO comes from its dedicated mapping service. UpdateProjectDetails
			// accepts the same section objects back, so the two methods must stay in step when a
			// section is added.
			var projectPropertiesDto = new ProjectPropertiesDto(
				project.Id, 
				_projectPropertiesDetailsDtoDomainService.ToDto(project),
				_projectPropertiesDisplayDtoDomainService.ToDto(project),
				_projectPropertiesCashFlowDtoDomainService.ToDto(project),
				_projectPropertiesLinkedProjectsDtoDomainService.ToDto(project),
				_projectPropertiesOpeningNoteDtoDomainService.ToDto(project),
				_projectPropertiesCalculationsDtoDomainService.ToDto(project, marginSettings.ProjectMarginSettings.Margins),
				_projectPropertiesCurrencyDtoDomainService.ToDto(project, currencies),
				_projectPropertiesResourcesDtoDomainService.ToDto(project),
				_projectPropertiesSchedulesDtoDomainService.ToDto(project),
				_projectPropertiesSpreadDtoDomainService.ToDto(project),
				_projectPropertiesTaxInformationDtoDomainService.ToDto(project),
				_projectPropertiesTermsAndConditionsDtoDomainService.ToDto(project),
				_projectPropertiesDateDtoDomainService.ToDto(project, projectResult),
				_projectPropertiesProjectMessagesDtoDomainService.ToDto(project, knownProjectMessageTypes),
				_projectPropertiesWorkflowDtoDomainService.ToDto(project));

			return new GetProjectPropertiesResponse {ProjectProperties = projectPropertiesDto};
		}

		/// <summary>
		/// Each single-section getter below maps one section in the same way as
		/// GetAllProjectProperties.
		/// </summary>
		public ProjectPropertiesTaxInformationDto GetTaxInformationProperties(Guid projectId)
		{
			var project = _projectRepository.GetForRead(projectId);
			return _projectPropertiesTaxInformationDtoDomainService.ToDto(project);
		}

		public GetLinkedProjectsResponse GetLinkedProjectProperties(RequestBase<GetLinkedProjectsRequest> request)
		{
			// The project id comes from the request's current context, not from the request
			// payload.
			var project = _projectRepository.GetForRead(request.CurrentContext.ProjectId);
			var linkedProjectInformation = _projectPropertiesLinkedProjectsDtoDomainService.ToDto(project);
			return new GetLinkedProjectsResponse{LinkedProjects = linkedProjectInformation};
		}

		public ProjectPropertiesCurrencyDto GetCurrencyProperties(Guid projectId)
		{
			var project = _projectRepository.GetForRead(projectId);
			var currencies = _currencyQueryDomainService.GetCurrencies();
			return _projectPropertiesCurrencyDtoDomainService.ToDto(project, currencies);
		}

		public ProjectPropertiesSchedulesDto GetScheduleProperties(Guid projectId)
		{
			var project = _projectRepository.GetForRead(projectId);
			return _projectPropertiesSchedulesDtoDomainService.ToDto(project);
		}

		public ProjectPropertiesDatesDto GetProjectDatesProperties(Guid projectId)
		{
			var project = _projectRepository.GetForRead(projectId);
			var projectResult = _projectResultRepository.GetForRead(projectId);
			return _projectPropertiesDateDtoDomainService.ToDto(project, projectResult);
		}

		public ProjectPropertiesWorkflowDto GetProjectWorkflowProperties(Guid projectId)
		{
			var project = _projectRepository.GetForRead(projectId);
			return _projectPropertiesWorkflowDtoDomainService.ToDto(project);
		}

		/// <summary>
		/// Only the definition id and name of each stored policy are returned.
		/// </summary>
		public GetProjectPoliciesResponse GetProjectPolicies(RequestBase<GetProjectPoliciesRequest> request)
		{
		    var projectPolicies = _projectPoliciesRepository.GetForRead(request.Request.ProjectId);
		    return new GetProjectPoliciesResponse
		    {
		        ProjectPolicies = projectPolicies.Policies.Select(p => new ProjectPolicyDto
		        {
		            PolicyDefinitionId = p.PolicyDefinitionId,
		            PolicyName = p.PolicyName,
		        }).ToList(),
            };
        }

		/// <summary>
		/// Sets or refreshes access tokens for the requested linked projects without removing any
		/// other links. Ids that match no known project are silently dropped. One wrong password
		/// rejects the whole request.
		/// </summary>
		public UpdateLinkProjectDetailsResponse UpdateLinkProjectDetails(Guid projectId, LinkProjectDetailsDto linkProjectDetails)
		{
			/// <summary>
			/// WARNING
			/// Key => Project Id
			/// Value => Password
			/// </summary>
			var projectPasswordLookup = linkProjectDetails.Projects.ToDictionary(i => i.Key, i => i.Value.FromTransportPayloadOrDefault());

			var project = _projectRepository.GetForWrite(projectId, UnitOfWork);
			// ToDictionary on the project id throws ArgumentException if two projects share an id.
			var allProjects = _projectScheduleQueryDomainService.GetAllProjects();
			var projectLookup = allProjects.ToDictionary(i => i.Id);

			var passwordProjectLinkLookup = projectPasswordLookup
				.Where(p => projectLookup.ContainsKey(p.Key))
				.ToDictionary(i => i.Key, i => i.Value);

			var linkedProjectCodes = new Dictionary<Guid, Guid>();
			// Tokens are gathered into linkedProjectCodes and only written after the loop. An
			// early return for a bad password therefore leaves project.LinkedProjects untouched,
			// even if earlier entries passed.
			foreach (var projectLookupToCheck in passwordProjectLinkLookup)
			{
				var allowedAccessProject = projectLookup[projectLookupToCheck.Key];
				if (!allowedAccessProject.IsPassword(projectLookupToCheck.Value))
				{
					return new UpdateLinkProjectDetailsResponse
					{
						Messages = new List<string>(1) 
						{ 
							ProjectMessageTypeResources.LinkedProjectsIncorrectPasswords
						}
					};
				}

				// The stored value is the linked project's current AccessToken; the password
				// itself is never kept.
				linkedProjectCodes[allowedAccessProject.Id] = allowedAccessProject.AccessToken;
			}

			// Entries are assigned by key, so existing links are overwritten or added, never
			// removed.
			linkedProjectCodes.ForEach(code => project.LinkedProjects[code.Key] = code.Value);
			DomainFacts.Raise(new LinkedProjectDetailsChanged(project));

			return new UpdateLinkProjectDetailsResponse
			{
				Messages = new List<string>()
			};
		}

		/// <summary>
		/// Sections that arrive as null are skipped by their updater, so a caller can send only the
		/// sections it changed. Only calculations, currency and cash flow report rejections; the
		/// other updaters either succeed or throw.
		/// </summary>
		public UpdateProjectDetailsResponse UpdateProjectDetails(Guid projectId, int clientId, ProjectPropertiesDto properties)
		{
			var project = _projectRepository.GetForWrite(projectId, UnitOfWork);
			var marginSettings = _marginSettingsRepository.GetForRead(projectId);
		    var failedSaveMessages = new List<string>();

			// Runs first. It throws on a bad linked-project password, so when that happens no
			// other section has been touched yet.
			UpdateLinkedProjects(project, properties.LinkedProjects);
			UpdateProjectProperties(project, properties.Details);
			UpdateTaxInformation(project, properties.TaxInfo);
			// Policies and resource properties both read the Resources section.
			UpdateProjectPolicies(project, properties.Resources);
			UpdateProjectResourceProperties(project, properties.Resources);
			UpdateOpeningNote(project, properties.OpeningNote);
			UpdateTermsAndConditions(project, properties.TsAndCs);
			UpdateSpreadCalculationOptions(project, properties.Spread);
			UpdateScheduleProperties(project, properties.Schedules);
			UpdateFormatting(project, properties.Display);
			failedSaveMessages.AddRange(UpdateProjectCalculationSettings(project, clientId, properties.Calculations, marginSettings.ProjectMarginSettings.Margins));
			UpdateProjectDates(project, properties.ProjectDates);
			UpdateProjectMessageSettings(project, properties.ProjectMessages);
			UpdateProjectWorkflow(project, properties.Workflow);
			// Currency and cash flow run last. Their reference checks can reject removals, and the
			// earlier sections stay applied when that happens.
			failedSaveMessages.AddRange(UpdateProjectCurrency(project, properties.Currency));
			failedSaveMessages.AddRange(UpdateCashFlowSettings(project, properties.CashFlow));
			// Raised after every section has run, even when some rejected their changes or nothing
			// changed.
			DomainFacts.Raise(new ProjectDetailsChanged(project));

			return new UpdateProjectDetailsResponse { Messages = failedSaveMessages.ToList() };
		}

		/// <summary>
		/// Each flag raises its own fact, and only when the stored value differs from the incoming
		/// one.
		/// </summary>
		private void UpdateProjectWorkflow(Project project, ProjectPropertiesWorkflowDto propertiesWorkflow)
		{
			if (propertiesWorkflow == null)
			{
				return;
			}

			if (project.WorkflowOptions.CheckCostEstimatesAreReadOnly != propertiesWorkflow.CheckCostEstimatesAreReadOnly)
			{
				project.WorkflowOptions.CheckCostEstimatesAreReadOnly = propertiesWorkflow.CheckCostEstimatesAreReadOnly;
				DomainFacts.Raise(new ProjectPropertiesCheckCostEstimatesAreReadOnlyChanged(project.Id, propertiesWorkflow.CheckCostEstimatesAreReadOnly));
			}

			// The property name on WorkflowOptions is spelled FinishedCostEstimtaes while the DTO
			// uses FinishedCostEstimates; both refer to the same setting here.
			if (project.WorkflowOptions.FinishedCostEstimtaesAreReadOnly != propertiesWorkflow.FinishedCostEstimatesAreReadOnly)
			{
				project.WorkflowOptions.FinishedCostEstimtaesAreReadOnly = propertiesWorkflow.FinishedCostEstimatesAreReadOnly;
				DomainFacts.Raise(new ProjectPropertiesFinishedCostEstimatesAreReadOnlyChanged(project.Id, propertiesWorkflow.FinishedCostEstimatesAreReadOnly));
			}
		}

		/// <summary>
		/// Only levels that differ from a type's default are stored. Types left at their default
		/// are absent from ProjectMessageDefinedLevels.
		/// </summary>
		private void UpdateProjectMessageSettings(Project project, ProjectPropertiesProjectMessagesDto propertiesProjectMessages)
		{
			if (propertiesProjectMessages == null)
			{
				return;
			}

			var allTypesAndDefaultLevels = _projectMessageManagementDomainService.GetKnownProjectMessageTypesAndDefaultLevels();
			if (ProjectMessageSettingsChanged(project.ProjectMessageSettings.ProjectMessageDefinedLevels, propertiesProjectMessages.ProjectMessageDefinedLevels, allTypesAndDefaultLevels))
			{
				// Rebuilds the stored map from scratch. For example, with default levels A=Warning
				// and B=Error and incoming A=Warning and B=Warning, only B=Warning is stored. Any
				// incoming name missing from the known types throws KeyNotFoundException from the
				// indexer.
				project.ProjectMessageSettings.ProjectMessageDefinedLevels = propertiesProjectMessages.ProjectMessageDefinedLevels.Where(i => allTypesAndDefaultLevels[i.Name].Level != i.CurrentLevel).ToDictionary(i => i.Name, i => i.CurrentLevel);
				// The fact carries the full incoming list, including types still at their default
				// level, not just the stored overrides.
				DomainFacts.Raise(new ProjectPropertiesProjectMessageDefinedLevelsChanged(project.Id, propertiesProjectMessages.ProjectMessageDefinedLevels.Select(i => new ProjectMessageLevelConfiguration(i.Name, i.DisplayName, i.Description, i.CurrentLevel, i.Heading)).ToList()));
			}
		}

		/// <summary>
		/// True when any incoming entry has no stored override, or differs from the stored level,
		/// or differs from its default. For example, if A has no stored entry, any incoming level
		/// for A counts as a change, including its default.
		/// </summary>
		private bool ProjectMessageSettingsChanged(Dictionary<string, ProjectMessageLevel> currentValues, List<ProjectPropertiesProjectMessageDto> newValues, Dictionary<string, ProjectMessageLevelConfiguration> allDefaultValues) 
		{
			return newValues.Any(i => !currentValues.ContainsKey(i.Name) || currentValues.ContainsKey(i.Name) && (i.CurrentLevel != currentValues[i.Name] || i.CurrentLevel != allDefaultValues[i.Name].Level));
		}

		private void UpdateProjectDates(Project project, ProjectPropertiesDatesDto propertiesProjectDates)
		{
			if (propertiesProjectDates == null)
			{
				return;
			}

			// Dates are compared with != and each change raises its own fact carrying the new
			// value.
			if (project.SubmissionDueDate != propertiesProjectDates.SubmissionDueDate)
			{
				project.SubmissionDueDate = propertiesProjectDates.SubmissionDueDate;
				DomainFacts.Raise(new ProjectPropertiesSubmissionDueDateChanged(project.Id, project.SubmissionDueDate));
			}

			if (project.SubmittedDate != propertiesProjectDates.SubmittedDate)
			{
				project.SubmittedDate = propertiesProjectDates.SubmittedDate;
				DomainFacts.Raise(new ProjectPropertiesSubmittedDateChanged(project.Id, project.SubmittedDate));
			}
		}

		private void UpdateFormatting(Project project, ProjectPropertiesDisplayDto displayProperties)
		{
			if (displayProperties == null)
			{
				return;
			}

			// Replaces the whole formatting list with the incoming one on every call and raises no
			// fact; the overall ProjectDetailsChanged covers it.
			project.ProjectFormatting.FormattingElements = displayProperties.FormattingElements
				.Select(i => new ProjectFormattingElement(i.Element, i.Override, i.Colour))
				.ToArray();
		}

		/// <summary>
		/// Returns margin-save rejection reasons. The flag and setting changes in this method are
		/// applied whether or not the margin save succeeds.
		/// </summary>
		private IReadOnlyCollection<string> UpdateProjectCalculationSettings(Project project, int clientId, ProjectPropertiesCalculationsDto calculationProperties, IProjectMargin[] margins)
		{
			if (calculationProperties == null)
			{
				return Array.Empty<string>();
			}

			var failureReasons = new List<string>();
			if (project.CalculateResourceUnitsPerUnit != calculationProperties.CalculateResourceUnitsPerUnit)
			{
				project.CalculateResourceUnitsPerUnit = calculationProperties.CalculateResourceUnitsPerUnit;
				DomainFacts.Raise(new CalculateResourceUnitsPerUnitChanged(project));
			}

			if (project.CalculateUnfinishedTotals != calculationProperties.CalculateUnfinishedTotals)
			{
				project.CalculateUnfinishedTotals = calculationProperties.CalculateUnfinishedTotals;
				DomainFacts.Raise(new CalculateUnfinishedItemsChanged(project));
			}

			// Computed before the two settings are overwritten further down; the comparison would
			// always be equal if done afterwards.
			var shouldUpdateContractValueMargins = project.MarginSettings.IncludeProvisionalSumsInContractValueMargin != calculationProperties.IncludeProvisionalSumsInContractValueMargin
			                                    || project.MarginSettings.CalculateContractValueMarginsAsOne != calculationProperties.CalculateContractValueMarginsAsOne;

			// Margin edits go to the margin update service and not onto the project. Any margin
			// difference, even a rejected one, still marks the contract value margins for
			// recalculation.
			if (!MarginsAreTheSame(margins, calculationProperties.Margins))
			{
				var response = _marginUpdateDomainService.UpdateProjectMargins(project.Id, project.SummaryLockId, clientId, calculationProperties.Margins);
				if (!response.Success)
				{
					failureReasons.AddRange(response.ReasonsWhySaveWasRejected);
				}
			
				shouldUpdateContractValueMargins = true;
			}
			
			project.MarginSettings.IncludeProvisionalSumsInContractValueMargin = calculationProperties.IncludeProvisionalSumsInContractValueMargin;
			project.MarginSettings.CalculateContractValueMarginsAsOne = calculationProperties.CalculateContractValueMarginsAsOne;

			if (shouldUpdateContractValueMargins)
			{
				// The fact carries the whole incoming calculations DTO, including the margins as
				// sent.
				DomainFacts.Raise(new ProjectCalculationPropertiesChanged(project.Id, calculationProperties));
			}

			return failureReasons;

		}

		/// <summary>
		/// Both null counts as equal and exactly one null as different. Otherwise the arrays must
		/// have the same length and match pairwise in order under
		/// ProjectMarginBaseEqualityComparer, so [A, B] against [B, A] is reported as different.
		/// </summary>
		public bool MarginsAreTheSame(IProjectMargin[] margins, ProjectPropertiesMarginDto[] marginDtos)
		{
			if (margins == null && marginDtos == null)
			{
				return true;
			}

			if (margins == null || marginDtos == null)
			{
				return false;
			}

			if (marginDtos.Length != margins.Length)
			{
				return false;
			}

			return margins.SequenceEqual(marginDtos, ProjectMarginBaseEqualityComparer.Instance);
		}
		
		/// <summary>
		/// Removing a calendar that something still references rejects the whole cash-flow update
		/// and keeps the current calendars. The check's failure messages are returned instead.
		/// </summary>
		private IEnumerable<string> UpdateCashFlowSettings(Project project, ProjectPropertiesCashFlowDto cashFlowProperties)
		{
			if (cashFlowProperties == null)
			{
				return Enumerable.Empty<string>();
			}

			// Both sequences are lazy. ToArray on the next lines runs them before SetCalendars, so
			// the ids compared are the calendars as they were before this update.
			var original = project.CashFlowSettings.Calendars.Select(c => c.Id);
			var updated = cashFlowProperties.Calendars.Select(c => c.Id);
			// Only removals are checked. Added or edited calendars need no check; for example,
			// original {1, 2, 3} and updated {2, 3, 4} checks only calendar 1.
			var removedCalendars = original.Except(updated);
			var result = new Checks.Calendars.AreBeingReferencedCheck(project.Id, removedCalendars.ToArray());
			DomainChecks.Check(result);

			if (!result.Passed)
			{
				return result.Failures;
			}

			// Calendars are rebuilt from the DTO, so edits to names, working days and non-working
			// days are all taken as sent.
			var calendars = cashFlowProperties.Calendars
				.Select(c => new Calendar(c.Id, c.Name, c.WorkingDays, c.NonWorkingDays.Select(nwd => new NonWorkingDay(nwd.Name, nwd.StartDate, nwd.FinishDate))));

			project.CashFlowSettings.SetCalendars(project.Id, calendars);
			return Enumerable.Empty<string>();
		}

		/// <summary>
		/// Writes to the project result aggregate, not the project, through the same UnitOfWork.
		/// </summary>
		public void UpdateProjectTotal(Guid projectId, decimal? projectTotal)
        {
	        _projectResultRepository.GetForWrite(projectId, UnitOfWork)
		        .SetProjectTotal(projectTotal);
        }

		/// <summary>
		/// Removes links to projects that no longer exist and reports that it did so. If nothing
		/// needs removing, the project is never loaded for write.
		/// </summary>
		public ValidateAllLinkedProjectsResponse ValidateAllLinkedProjects(Guid projectId)
		{
			// The existence check uses the schedule query service's view of the project; it throws
			// when that returns nothing.
			var project = _projectScheduleQueryDomainService.GetProjects(new[] { projectId }).FirstOrDefault();

			if (project == null)
			{
				throw new ExpertEstimationException("Project with given ID does not exist {0}".FormatWith(projectId));
			}

			// A stored link whose key is absent from this id list is treated as pointing to a
			// project that no longer exists.
			var projectLookups = _projectScheduleQueryDomainService.GetAllProjectIds();
			var linkedProjectCodesThatNoLongerExist = project.LinkedProjects.Keys
				.Where(k => !projectLookups.Contains(k))
				.ToArray();
			if (!linkedProjectCodesThatNoLongerExist.Any())
			{
				return new ValidateAllLinkedProjectsResponse();
			}

			var currentProject = _projectRepository.GetForWrite(projectId, UnitOfWork);
			linkedProjectCodesThatNoLongerExist.ForEach(i => currentProject.LinkedProjects.Remove(i));
			// Reported as a removal with no additions, so listeners see the same shape as a user
			// unlinking those projects.
			DomainFacts.Raise(new LinkedProjectsChanged(currentProject.Id, Array.Empty<Guid>(), linkedProjectCodesThatNoLongerExist));
			return new ValidateAllLinkedProjectsResponse
			{
				ErrorMessages = new List<ResponseMessage>(1)
				{
					new ResponseMessage
					{
						ErrorMessage = "There were invalid Linked Projects that have now been removed from the current project."
					}
				}
			};
		}

		/// <summary>
		/// Overwrites every detail field with the incoming values, nulls included. No per-field
		/// facts are raised here.
		/// </summary>
		private void UpdateProjectProperties(Project project, ProjectPropertiesDetailDto detailProperties)
		{
			if (detailProperties == null)
			{
				return;
			}

			// The name goes through SetName while the other fields are plain assignments. The
			// tender number is additionally passed through SafeTrim.
			project.SetName(detailProperties.Name);
			project.ProjectNameForReporting = detailProperties.ProjectNameForReporting;
			project.Description = detailProperties.Description;
			project.TenderNumber = detailProperties.TenderNumber.SafeTrim();
			project.Client = detailProperties.Client;
			project.ProjectType = detailProperties.ProjectType;
			project.ProjectStatus = detailProperties.ProjectStatus;
            project.ProjectReferenceCode = detailProperties.ProjectReferenceCode;
        }

		/// <summary>
		/// All three tax values go through the project's own setters, so any rules those setters
		/// enforce apply on every update.
		/// </summary>
		private void UpdateTaxInformation(Project project, ProjectPropertiesTaxInformationDto taxInformationProperties)
		{
			if (taxInformationProperties == null)
			{
				return;
			}

			project.SetSalesTaxName(taxInformationProperties.SalesTaxName);
			project.SetSalesTaxRate(taxInformationProperties.SalesTaxRate);
			project.SetProvisionalSumValuesAreInclusiveOfTax(taxInformationProperties.ProvisionalSumValuesAreInclusiveOfTax);
		}

		/// <summary>
		/// Keeps the project policy with the fixed definition id below in step with
		/// ForceNewResourceNamesToUpper: it is added when the flag is on and removed when it is
		/// off.
		/// </summary>
		private void UpdateProjectPolicies(Project project, ProjectPropertiesResourcesDto resourcesDto)
		{
            if (resourcesDto == null)
			{
				return;
			}

		    var projectPolicies = _projectPoliciesRepository.GetForWrite(project.Id, UnitOfWork);
		    if (resourcesDto.ForceNewResourceNamesToUpper)
		    {
		        // Adding is skipped if the project already holds the policy, so repeated saves
		        // with the flag on add it only once.
		        if (!projectPolicies.Policies.Any(policy =>
		            policy.PolicyDefinitionId == new Guid("F29CAFAC-6154-47EC-B5E7-0696094E6DC6")))
		        {
		            // The definition is looked up on the server. SingleOrDefault throws if the
		            // server lists that id more than once.
		            var forceUpperCasePolicyDefinition = _serverConfigurationDomainService.GetServerPolicyDefinitions().SingleOrDefault(policy =>
		                policy.PolicyDefinitionId ==
		                new Guid("F29CAFAC-6154-47EC-B5E7-0696094E6DC6"));

		            // When the server does not know the definition, the policy is not added and no
		            // error is reported.
		            if (forceUpperCasePolicyDefinition == null)
		            {
                        return;
                    }

		            // Adding raises no fact from this method, unlike removal below.
		            projectPolicies.AddPolicy(new ProjectPolicy(forceUpperCasePolicyDefinition.PolicyDefinitionId, forceUpperCasePolicyDefinition.PolicyName));
		        }
            }
		    else
		    {
		        // Materialised with ToArray before the loop so that RemovePolicy does not change
		        // the sequence being iterated.
		        var removalPolicies = projectPolicies.Policies.Where(policy =>
		            policy.PolicyDefinitionId == new Guid("F29CAFAC-6154-47EC-B5E7-0696094E6DC6")).ToArray();
		        foreach (var removalPolicy in removalPolicies)
		        {
		            projectPolicies.RemovePolicy(removalPolicy);
		        }

		        // Raised whenever the flag is off, even if no matching policy was found and the id
		        // array is empty.
		        DomainFacts.Raise(new DomainProjectPoliciesFacts.ProjectPoliciesRemoved(project.Id, removalPolicies.Select(p => p.PolicyDefinitionId).ToArray()));
            }
        }

		/// <summary>
		/// Sell-rate type, other-type title and uppercase enforcement are written only when they
		/// differ. User columns and the age limit are written on every call.
		/// </summary>
		private void UpdateProjectResourceProperties(Project project, ProjectPropertiesResourcesDto projectResourceProperties)
		{
			if (projectResourceProperties == null)
			{
				return;
			}

			if (project.SpreadCalculatorSettings.CalculateResourceSellRateType != projectResourceProperties.CalculateResourceSellRateType)
			{
				project.SpreadCalculatorSettings.CalculateResourceSellRateType = projectResourceProperties.CalculateResourceSellRateType;
				// Only the sell-rate type change raises a fact here; the setters for the other
				// properties are called without one.
				DomainFacts.Raise(new ResourceSellRateTypeChanged(project));
			}

			if (project.OtherResourceTypeTitle != projectResourceProperties.OtherResourceTypeTitle)
			{
				project.SetOtherResourceTypeTitle(projectResourceProperties.OtherResourceTypeTitle);
			}

			if (project.EnforceUppercaseResourceNames != projectResourceProperties.EnforceUppercaseResourceNames)
			{
				project.SetEnforceResourceNamesToUppercase(projectResourceProperties.EnforceUppercaseResourceNames);
			}

			// The incoming list replaces the resource user columns, keeping the ids it carries.
			var resourceUserColumns = projectResourceProperties.ResourceUserColumns
				.Select(i => new UserColumn(i.Id, i.Name, i.Description, i.Reference))
				.ToArray();

			project.ProjectUserColumns.SetResourceUserColumns(project.Id, resourceUserColumns);
			project.SetResourceLastModifiedAgeLimit(projectResourceProperties.ResourceLastModifiedAgeLimit);
        }

        /// <summary>
        /// Applies pasted currencies on top of the project's current list. A pasted code replaces
        /// the existing entry with the same code, and the new entry is appended at the end.
        /// </summary>
        public void UpdateProjectCurrencies(
			Guid projectId,
			PasteProjectCurrenciesRequest newProjectCurrenciesRequest)
        {
			var project = _projectRepository.GetForWrite(projectId, UnitOfWork);
			var currencies = _currencyQueryDomainService.GetCurrencies();

			// The current list is read through the currency DTO mapper, so it holds the currencies
			// exactly as the properties screen would show them.
			var newProjectCurrencies = _projectPropertiesCurrencyDtoDomainService.ToDto(project, currencies)
				.ProjectCurrencies.Select(c => new ProjectCurrency(c.CurrencyCode, c.BaseCurrencyToCurrency, c.CurrencyToBaseCurrency))
				.ToList();

			foreach (var resourceCurrencyPasteRequest in newProjectCurrenciesRequest.NewProjectCurrencies)
			{
				// For example, with current [GBP, USD, EUR] and a pasted USD, the old USD is
				// removed and the new one appended, giving [GBP, EUR, USD] with the pasted rates.
				var existingCurrency = newProjectCurrencies.FirstOrDefault(c => c.CurrencyCode == resourceCurrencyPasteRequest.PastedCurrencyCode);
				if (existingCurrency != null)
				{
					newProjectCurrencies.Remove(existingCurrency);
				}

				newProjectCurrencies.Add(new ProjectCurrency(
					resourceCurrencyPasteRequest.PastedCurrencyCode,
					resourceCurrencyPasteRequest.BaseCurrencyToCurrency,
					resourceCurrencyPasteRequest.CurrencyToBaseCurrency));
			}

			// Unlike UpdateProjectCurrency, this path runs no reference check and raises no fact
			// here.
			project.ProjectCurrencySettings.SetProjectCurrencies(project.Id, newProjectCurrencies.ToArray());
		}

		/// <summary>
		/// Adds a single currency back if its code is not already present; an existing entry is
		/// left with its current rates.
		/// </summary>
		public void ReinsertCurrency(
			Guid projectId,
			ResourceCurrencyReinsertDto reinsertCurrencyModel)
        {
			var project = _projectRepository.GetForWrite(projectId, UnitOfWork);
			var currencies = _currencyQueryDomainService.GetCurrencies();

			var newProjectCurrencies = _projectPropertiesCurrencyDtoDomainService.ToDto(project, currencies)
				.ProjectCurrencies.Select(c => new ProjectCurrency(c.CurrencyCode, c.BaseCurrencyToCurrency, c.CurrencyToBaseCurrency))
				.ToList();

			if (newProjectCurrencies.FirstOrDefault(c => c.CurrencyCode == reinsertCurrencyModel.CurrencyCode) != null)
			{
				// Slinking out - this currency has already been reinserted.
				return;
			}

			newProjectCurrencies.Add(new ProjectCurrency(reinsertCurrencyModel.CurrencyCode, reinsertCurrencyModel.BaseCurrencyToCurrency, reinsertCurrencyModel.CurrencyToBaseCurrency));
			project.ProjectCurrencySettings.SetProjectCurrencies(project.Id, newProjectCurrencies.ToArray());
		}

        /// <summary>
        /// Validation and hashing belong to Project.SetProjectPassword. This method only turns a
        /// refusal into the response's rejection reasons. The two update flags choose whether the
        /// password, the read-only access setting, or both are applied.
        /// </summary>
        public SetProjectProtectionResponse SetProjectPassword(Guid projectId, string password, string previousPasswordHash, bool allowReadOnlyAccess, bool? previousAllowReadOnlyAccess, bool updatePassword, bool updateAccess)
        {
	        var project = _projectRepository.GetForWrite(projectId, UnitOfWork);
	        var response = new SetProjectProtectionResponse();
	        if (!project.SetProjectPassword(
		            password, 
		            previousPasswordHash, 
		            allowReadOnlyAccess, 
		            previousAllowReadOnlyAccess, 
		            out var failures, 
		            updatePassword, 
		            updateAccess))
	        {
		        response.ReasonsWhySaveWasRejected = failures.ToList();
	        }

	        return response;
        }

        /// <summary>
        /// The supplied password goes to the project, which decides whether the hash may be
        /// removed. Reasons for a refusal are copied into the response.
        /// </summary>
        public RemoveProjectProtectionResponse RemoveProjectPassword(Guid projectId, string password)
        {
	        var project = _projectRepository.GetForWrite(projectId, UnitOfWork);
	        var response = new RemoveProjectProtectionResponse();
	        if (!project.RemoveProjectPasswordHash(password, out var failures))
	        {
		        response.ReasonsWhySaveWasRejected = failures.ToList();
	        }

	        return response;
        }

        /// <summary>
        /// Locking is refused while any edit locks exist. Unlocking ignores them, and because of
        /// the &amp;&amp; short-circuit projectLocks is not even read when isLocked is false.
        /// </summary>
        public SetProjectLockedResponse SetProjectLocked(Guid projectId, bool isLocked, LockDto[] projectLocks)
        {
	        if (isLocked && projectLocks.Any())
	        {
		        throw new ExpertEstimationException("Cannot lock the project while it's being edited.");
	        }

	        var project = _projectRepository.GetForWrite(projectId, UnitOfWork);
	        project.IsLocked = isLocked;
	        // Raised on every call, even when the project already had the requested state.
	        DomainFacts.Raise(new ProjectLockedChanged(projectId, isLocked));
	        return new SetProjectLockedResponse();
        }

        /// <summary>
        /// Sets the base currency first, then replaces the currency list only if no removed
        /// currency is still referenced. A failed check therefore returns its failures with the new
        /// base currency already applied.
        /// </summary>
        private IEnumerable<string> UpdateProjectCurrency(Project project, ProjectPropertiesCurrencyDto currencyProperties)
		{
			if (currencyProperties == null)
			{
				return Enumerable.Empty<string>();
			}

			project.ProjectCurrencySettings.SetProjectBaseCurrency(project.Id, currencyProperties.ProjectBaseCurrency);
			// Removed codes are existing minus incoming; for example, existing {GBP, USD} and
			// incoming {GBP, EUR} checks only USD.
			var existingCurrencyCodes = project.ProjectCurrencySettings.ProjectCurrencies.Select(c => c.CurrencyCode);
			var updatedCurrencyCodes = currencyProperties.ProjectCurrencies.Select(c => c.CurrencyCode);
			var result = new Checks.Currencies.AreBeingReferencedCheck(project.Id, existingCurrencyCodes.Except(updatedCurrencyCodes).ToArray());
			DomainChecks.Check(result);

			if (!result.Passed)
			{
				return result.Failures;
			}

			var projectCurrencies = currencyProperties.ProjectCurrencies
				.Select(c => new ProjectCurrency(c.CurrencyCode, c.BaseCurrencyToCurrency, c.CurrencyToBaseCurrency));

			project.ProjectCurrencySettings.SetProjectCurrencies(project.Id, projectCurrencies);
			return Enumerable.Empty<string>();
		}

		/// <summary>
		/// Both the note text and its on/off flag are taken as sent, with no consistency check
		/// between them.
		/// </summary>
		private void UpdateOpeningNote(Project project, ProjectPropertiesOpeningNoteDto openingNote)
		{
			if (openingNote == null)
			{
				return;
			}

			project.OpeningNote = openingNote.OpeningNote;
			project.HasOpeningNote = openingNote.HasOpeningNote;
		}

		private void UpdateTermsAndConditions(Project project, ProjectPropertiesTermsAndConditionsDto termsAndConditions)
		{
			if (termsAndConditions == null)
			{
				return;
			}

			project.TermsAndConditions = termsAndConditions.TermsAndConditions;
		}

		/// <summary>
		/// Replaces the whole set of linked projects with those in the request that still exist. A
		/// link is kept on its stored token, and needs a valid password only when the target's
		/// current token differs from what is stored. A bad password throws and stops
		/// UpdateProjectDetails.
		/// </summary>
		private void UpdateLinkedProjects(Project project, ProjectPropertiesLinkedProjectsDto linkedProjectInfo)
        {
	        if (linkedProjectInfo == null)
	        {
		        return;
	        }

	        /// <summary>
			/// WARNING
			/// Key => Project Id
			/// Value => Password
			/// </summary>
			var projectPasswordLookup = linkedProjectInfo.LinkedProjectInformation.Projects.ToDictionary(i => i.Key, i => i.Value.FromTransportPayloadOrDefault());

			var allProjects = _projectScheduleQueryDomainService.GetAllProjects();
			var projectLookup = allProjects.ToDictionaryWithCapacity(i => i.Id);

			// Requested ids that match no known project are dropped here, so they end up neither
			// linked nor reported as added.
			var passwordProjectLinkLookup = projectPasswordLookup
				.Where(p => projectLookup.ContainsKey(p.Key))
				.ToDictionaryWithCapacity(i => i.Key, i => i.Value);

			var linkedProjectCodes = new Dictionary<Guid, Guid>();
	        var wasAnAccessTokenChanged = false;
			foreach (var projectLookupToCheck in passwordProjectLinkLookup)
			{
				// A project that is not yet linked gives the default value here, which normally
				// differs from its real token, so new links go through the password branch.
				var originalAccessToken = project.LinkedProjects.GetValueOrDefault(projectLookupToCheck.Key);
				var allowedAccessProject = projectLookup[projectLookupToCheck.Key];
				if (allowedAccessProject.AccessToken != originalAccessToken)
				{
					// A target that allows read-only access accepts the link without a password
					// check.
					if (!allowedAccessProject.AllowReadOnlyAccess && !allowedAccessProject.IsPassword(projectLookupToCheck.Value))
					{
						throw new ExpertEstimationException(ProjectMessageTypeResources.LinkedProjectsIncorrectPasswords);
					}

					originalAccessToken = allowedAccessProject.AccessToken;
					wasAnAccessTokenChanged = true;
				}

				linkedProjectCodes[projectLookupToCheck.Key] = originalAccessToken;
			}

			// Added and removed ids are worked out against the old LinkedProjects before it is
			// replaced on the next line; swapping the order would make both empty. For example,
			// with stored {P1} and requested {P1, P2}, added is [P2] and removed is empty.
			var addedProjectProjectIds = passwordProjectLinkLookup.Keys.Except(project.LinkedProjects.Keys).ToArray();
			var removedProjectIds = project.LinkedProjects.Keys.Except(passwordProjectLinkLookup.Keys).ToArray();
	        project.LinkedProjects = linkedProjectCodes;
			// Because of the Count test, this fires whenever at least one link remains, even if
			// the set of ids did not change.
			if (addedProjectProjectIds.Length != 0 || removedProjectIds.Length != 0 || linkedProjectCodes.Count > 0)
			{
				DomainFacts.Raise(new LinkedProjectsChanged(project.Id, addedProjectProjectIds, removedProjectIds));
			}

	        if (wasAnAccessTokenChanged)
	        {
		        // Raised separately when any stored token was refreshed or newly taken, whether
		        // the link was new or its target's token had changed.
		        DomainFacts.Raise(new LinkedProjectDetailsChanged(project));
	        }
        }

		/// <summary>
		/// The incoming list replaces the schedule user columns, keeping the ids it carries.
		/// </summary>
		private void UpdateScheduleProperties(Project project, ProjectPropertiesSchedulesDto scheduleProperties)
		{
			if (scheduleProperties == null)
			{
				return;
			}

			var scheduleUserColumns = scheduleProperties.ProjectUserColumns
				.Select(i => new UserColumn(i.Id, i.Name, i.Description, i.Reference))
				.ToArray();

			project.ProjectUserColumns.SetScheduleUserColumns(project.Id, scheduleUserColumns);
		}

		private void UpdateSpreadCalculationOptions(Project project, ProjectPropertiesSpreadDto spreadProperties)
		{
			if (spreadProperties == null)
			{
				return;
			}

			var spreadSettings = project.SpreadCalculatorSettings;
			// Equality snapshots are taken before any assignment below. Moving them after the
			// assignments would make every entry true and suppress the fact.
			var stateChangeInformations = new[]
			{
				spreadSettings.AlwaysRoundupSellRates == spreadProperties.AlwaysRoundupSellRates,
				spreadSettings.RateOnlyItemsUseSameRoundingRulesAsContributingItems == spreadProperties.RateOnlyItemsUseSameRoundingRulesAsContributingItems,
				spreadSettings.LockedSellRatesNominatedValuesAreSubjectToRounding == spreadProperties.LockedSellRatesNominatedValuesAreSubjectToRounding,
				spreadSettings.AllocationsReceiveNormalSpread == spreadProperties.AllocationsReceiveNormalSpread,
				spreadSettings.AllocationsBeforeHiddenSpread == spreadProperties.AllocationsBeforeHiddenSpread,
				spreadSettings.AllocationsBeforeOverheadSpread == spreadProperties.AllocationsBeforeOverheadSpread,
				spreadSettings.AllocationsBeforeRiskAndOpportunitySpread == spreadProperties.AllocationsBeforeRiskAndOpportunitySpread,
				spreadSettings.AllocationsBeforePreMarginSpread == spreadProperties.AllocationsBeforePreMarginSpread,
				spreadSettings.AllocationsBeforeMarginSpread == spreadProperties.AllocationsBeforeMarginSpread,
				spreadSettings.AllocationsBeforePostMarginSpread == spreadProperties.AllocationsBeforePostMarginSpread,
				spreadSettings.SellTotalRoundToDecimalPlaces == spreadProperties.SellTotalRoundToDecimalPlaces,
				spreadSettings.MiscloseThreshold == spreadProperties.MiscloseThreshold,
				spreadSettings.EffectiveMarkupLowerThreshold == spreadProperties.EffectiveMarkupLowerThreshold,
				spreadSettings.EffectiveMarkupUpperThreshold == spreadProperties.EffectiveMarkupUpperThreshold,
				spreadSettings.RoundingBrackets.IsEquivalentTo(spreadProperties.RoundingBrackets, (x, y) => x.RoundToDecimalPlaces == y.RoundToDecimalPlaces && x.ValueUpTo == y.ValueUpTo && x.IsRateOnly == y.IsRateOnly),
				spreadSettings.SpreadCalculationType == spreadProperties.SpreadCalculationType,
				spreadSettings.SpreadAllocationToZeroValueType == spreadProperties.SpreadAllocationToZeroValueType
			};

			spreadSettings.AlwaysRoundupSellRates = spreadProperties.AlwaysRoundupSellRates;
			spreadSettings.RateOnlyItemsUseSameRoundingRulesAsContributingItems = spreadProperties.RateOnlyItemsUseSameRoundingRulesAsContributingItems;
			spreadSettings.LockedSellRatesNominatedValuesAreSubjectToRounding = spreadProperties.LockedSellRatesNominatedValuesAreSubjectToRounding;
			spreadSettings.AllocationsReceiveNormalSpread = spreadProperties.AllocationsReceiveNormalSpread;
			spreadSettings.AllocationsBeforeHiddenSpread = spreadProperties.AllocationsBeforeHiddenSpread;
			spreadSettings.AllocationsBeforeOverheadSpread = spreadProperties.AllocationsBeforeOverheadSpread;
			spreadSettings.AllocationsBeforeRiskAndOpportunitySpread = spreadProperties.AllocationsBeforeRiskAndOpportunitySpread;
			spreadSettings.AllocationsBeforePreMarginSpread = spreadProperties.AllocationsBeforePreMarginSpread;
			spreadSettings.AllocationsBeforeMarginSpread = spreadProperties.AllocationsBeforeMarginSpread;
			spreadSettings.AllocationsBeforePostMarginSpread = spreadProperties.AllocationsBeforePostMarginSpread;
			spreadSettings.SellTotalRoundToDecimalPlaces = spreadProperties.SellTotalRoundToDecimalPlaces;
			spreadSettings.MiscloseThreshold = spreadProperties.MiscloseThreshold;
			spreadSettings.EffectiveMarkupLowerThreshold = spreadProperties.EffectiveMarkupLowerThreshold;
			spreadSettings.EffectiveMarkupUpperThreshold = spreadProperties.EffectiveMarkupUpperThreshold;
			// Brackets are rebuilt as new SpreadCalculatorSettingBracket objects and not kept as
			// the DTO instances.
			spreadSettings.RoundingBrackets = spreadProperties.RoundingBrackets.Select(rb => new SpreadCalculatorSettingBracket(rb.ValueUpTo, rb.RoundToDecimalPlaces, rb.IsRateOnly)).ToArray();
			spreadSettings.SpreadCalculationType = spreadProperties.SpreadCalculationType;
			spreadSettings.SpreadAllocationToZeroValueType = spreadProperties.SpreadAllocationToZeroValueType;

			// A single ProjectSpreadOptionsChanged is raised if any one of the seventeen settings
			// differed, however many changed.
			if (stateChangeInformations.Any(s => !s))
			{
				DomainFacts.Raise(new ProjectSpreadOptionsChanged(project));
			}
		}

		/// <summary>
		/// Only sets the flag through SetIsArchived; no fact is raised in this method.
		/// </summary>
		public void SetProjectIsArchived(Guid projectId)
		{
			var currentProject = _projectRepository.GetForWrite(projectId, UnitOfWork);
			currentProject.SetIsArchived(true);
		}

		public Guid CreateResourceUserDefinedColumn(Guid projectId, IUserDefinedColumn newColumn)
		{
			// Both create methods pass the matching column list and its setter as a method group,
			// so CreateUserDefinedColumn stays the same for resource and schedule columns.
			var project = GetProjectForWrite(projectId);

			return CreateUserDefinedColumn(
				project.Id,
				newColumn,
				project.ProjectUserColumns.ResourceUserColumns,
				project.ProjectUserColumns.SetResourceUserColumns);
		}

		public Guid CreateCostScheduleUserDefinedColumn(Guid projectId, IUserDefinedColumn newColumn)
		{
			var project = GetProjectForWrite(projectId);

			return CreateUserDefinedColumn(
				project.Id,
				newColumn,
				project.ProjectUserColumns.ScheduleUserColumns,
				project.ProjectUserColumns.SetScheduleUserColumns);
		}

		/// <summary>
		/// Gets a clone of supplied column that we then update with a brand new column Id.
		/// That clone takes the place of original column in the list of user-defined columns
		/// that we pass to the supplied <paramref name="propertyWriter"/>.
		/// </summary>
		private Guid CreateUserDefinedColumn(
			Guid projectId,
			IUserDefinedColumn newColumnDto,
			IEnumerable<UserColumn> existingColumns,
			Action<Guid, IEnumerable<UserColumn>> propertyWriter)
		{
			// The column is cloned with a fresh id, so any id on the incoming DTO is ignored and
			// the returned id is always new.
			var newColumn = CloneUserDefinedColumnAsNew(newColumnDto);
			var mergedColumns = MergeUserDefinedColumns(existingColumns, newColumn);
			// The writer gets the complete list, existing columns plus the new one, because the
			// setters replace the whole collection.
			propertyWriter(projectId, mergedColumns);
			return newColumn.Id;
		}

		private UserColumn CloneUserDefinedColumnAsNew(IUserDefinedColumn userDefinedColumn)
		{
			var converted = UserDefinedColumnTranslation.ToEntity(userDefinedColumn);
			// Replacing the id keeps the new column from clashing with an existing one even when
			// the DTO was copied from a column that already exists.
			converted.Id = Guid.NewGuid();
			return converted;
		}

		/// <summary>
		/// Returns a single collection containing the current columns
		/// and the <paramref name="newColumn"/> at the end.
		/// </summary>
		private static IEnumerable<UserColumn> MergeUserDefinedColumns(
			IEnumerable<UserColumn> currentColumns,
			UserColumn newColumn)
		{
			// Existing columns are passed through Clone() instead of being handed on as the same
			// objects the project currently holds.
			var mergedColumns = currentColumns.Select(currentColumn => currentColumn.Clone()).ToList();
			mergedColumns.Add(newColumn);
			return mergedColumns;
		}

		/// <summary>
		/// Loads into the shared UnitOfWork, so changes to the returned project are committed with
		/// the rest of the unit.
		/// </summary>
		private Project GetProjectForWrite(Guid id)
		{
			return _projectRepository.GetForWrite(id, UnitOfWork);
		}
	}
}
