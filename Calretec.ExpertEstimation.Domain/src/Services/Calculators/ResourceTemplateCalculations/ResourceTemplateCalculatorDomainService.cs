/*
 * Runs the scheduled resource template calculation for a project in two phases over the same
 * template list. The template calendars are calculated first; the calculation sheets run only if
 * that phase was not cancelled. Each phase rebuilds its results aggregate's items for every
 * template and stamps LastCalculated from the injected clock. It then registers a deferred message
 * replacement for the ResourceTemplates source and raises a domain fact. One message list is
 * shared by both phases, so the snapshot taken after the sheets also contains the calendar
 * messages. Sheet contexts combine project global defines with the template's managed defines and
 * look up calendar totals by template id.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.ResourceTemplateCalculations
{
	/// <summary>
	/// Registered for the ResourceTemplates scheduled calculation type; writes go through the unit
	/// of work supplied to the base class.
	/// </summary>
	[Calculates(ScheduledCalculationType.ResourceTemplates)]
	public class ResourceTemplateCalculatorDomainService : DomainServiceThatWritesAggregates, IDoCalculations
	{
		private readonly IGlobalDefinesQueryDomainService _globalDefineQueryDomainService;
		private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;
		private readonly IResourceCalculationSheetCalculationResultsRepository _resourceCalculationSheetCalculationResultsRepository;
		private readonly ITemplateCalendarCalculationResultsRepository _templateCalendarCalculationResultsRepository;
		private readonly IResourceCalculationSheetCalculator _sheetCalculator;
		private readonly ITemplateCalendarCalculator _templateCalendarCalculator;
		private readonly IResourceCalculationSheetLineFormulaExecutor _sheetLineFormulaExecutor;
		/// <summary>
		/// The clock is injected so LastCalculated can be controlled from outside.
		/// </summary>
		private readonly Func<DateTimeOffset> _systemTime;
		private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
		private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

		/// <summary>
		/// Set at the start of each Calculate call and read by the helper methods, so those helpers
		/// are only valid after Calculate has set it.
		/// </summary>
		private Guid _projectId;

		public ResourceTemplateCalculatorDomainService(IUnitOfWork unitOfWork, IGlobalDefinesQueryDomainService globalDefineQueryDomainService,
			IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository,
			IResourceCalculationSheetCalculationResultsRepository resourceCalculationSheetCalculationResultsRepository,
			ITemplateCalendarCalculationResultsRepository templateCalendarCalculationResultsRepository,
			IResourceCalculationSheetCalculator sheetCalculator,
			ITemplateCalendarCalculator templateCalendarCalculator,
			IResourceCalculationSheetLineFormulaExecutor sheetLineFormulaExecutor,
			Func<DateTimeOffset> systemTime, IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
			IProjectMessageManagementDomainService projectMessageManagementDomainService) : base(unitOfWork)
		{
			_globalDefineQueryDomainService = globalDefineQueryDomainService;
			_resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
			_resourceCalculationSheetCalculationResultsRepository = resourceCalculationSheetCalculationResultsRepository;
			_templateCalendarCalculationResultsRepository = templateCalendarCalculationResultsRepository;
			_sheetCalculator = sheetCalculator;
			_templateCalendarCalculator = templateCalendarCalculator;
			_sheetLineFormulaExecutor = sheetLineFormulaExecutor;
			_systemTime = systemTime;
			_projectMessagesQueryDomainService = projectMessagesQueryDomainService;
			_projectMessageManagementDomainService = projectMessageManagementDomainService;
		}

		public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
		{
			_projectId = scheduledCalculationContext.ProjectId;

			var projectMessages = new List<ProjectMessage>();
			// Templates are loaded once and reused by both phases, so both iterate the same
			// template set.
			var templates = _resourceCalculationTemplatesRepository.GetForRead(_projectId, false);

			// A true return means cancellation was detected, and the sheet phase is skipped
			// entirely.
			if (CalculateTemplateCalendars(scheduledCalculationContext, templates, projectMessages))
			{
				return;
			}

			CalculateCalculationSheets(scheduledCalculationContext, templates, projectMessages);
		}

		private void CalculateCalculationSheets(ProjectScheduledCalculationContext scheduledCalculationContext, ResourceCalculationTemplates templates,
			List<ProjectMessage> projectMessages)
		{
			// Loaded for write through the unit of work, so assigning Items and LastCalculated
			// below changes the aggregate that will be persisted.
			var results = _resourceCalculationSheetCalculationResultsRepository.GetForWrite(_projectId, UnitOfWork);

			var sheetResults = new List<IResourceCalculationSheetCalculationResult>();
			foreach (var template in templates.Items)
			{
				// Returning here leaves the repository aggregate untouched, so a cancelled run
				// keeps the previous sheet results and messages.
				if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
				{
					return;
				}

				var result = new ResourceCalculationSheetCalculationResult(template.Id);
				// A new context is built per template, and each one loads the global defines
				// again.
				var context = CreateContext(_projectId, template.Id, template.Name, result, template.CalculationSheet.ManagedDefines.Defines, projectMessages);

				_sheetCalculator.Calculate(context, template.CalculationSheet, result);

				sheetResults.Add(result);
			}

			// Cancellation arriving after the last template still discards the whole batch, so
			// results are never partly replaced.
			if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
			{
				return;
			}
			// The item list is replaced whole, so results for templates deleted since the last run
			// disappear.
			results.Items = sheetResults;
			results.LastCalculated = _systemTime();

			var messages = projectMessages.ToArray();

			// Uses the context's project id rather than the field; both come from the same
			// property in Calculate.
			UpdateProjectMessages(scheduledCalculationContext.ProjectId, ProjectMessageSource.ResourceTemplates, messages);
			DomainFacts.Raise(new ResourceCalculationSheetsCalculated(_projectId));
		}

		/// <summary>
		/// Returns true when cancelled, before or after the loop, and false after the results have
		/// been stored and the fact raised.
		/// </summary>
		private bool CalculateTemplateCalendars(ProjectScheduledCalculationContext scheduledCalculationContext, ResourceCalculationTemplates templates, List<ProjectMessage> projectMessages)
		{
			var results = _templateCalendarCalculationResultsRepository.GetForWrite(_projectId, UnitOfWork);

			var templateCalendarResults = new List<ITemplateCalendarCalculationResult>();
			foreach (var template in templates.Items)
			{
				if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
				{
					return true;
				}

				var result = new TemplateCalendarCalculationResult(template.Id);

				// ToDictionary throws ArgumentException if two penalty rate classifications share
				// an Id, which aborts the whole calculation.
				var classificationFactorLookups = template.PenaltyRateClassificationList.Items.ToDictionary(k => k.Id, v => v.Factor);
				var classificationNameLookups = template.PenaltyRateClassificationList.Items.ToDictionary(k => k.Id, v => v.Name);

				var context = CreateTemplateCalendarContext(template.Id, template.Name, result, projectMessages, classificationFactorLookups);

				// The context receives the result's LineResults collection, so the calculator
				// fills lines through the context while also getting the result itself.
				_templateCalendarCalculator.Calculate(context, template.TemplateCalendar, result, classificationNameLookups);

				templateCalendarResults.Add(result);
			}

			if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
			{
				return true;
			}
			// Replaced as a whole, for the same reasons as the sheet results.
			results.Items = templateCalendarResults;
			results.LastCalculated = _systemTime();

			var messages = projectMessages.ToArray();

			// The messages array is a snapshot of the shared list at this point, holding only
			// calendar messages so far.
			UpdateProjectMessages(_projectId, ProjectMessageSource.ResourceTemplates, messages);
			DomainFacts.Raise(new ResourceTemplateCalendarCalculated(_projectId));
			return false;
		}

		/// <summary>
		/// Defers the replacement until the unit of work runs its message callbacks, so nothing
		/// changes if it never does. The captured array is copied again when the callback runs.
		/// </summary>
		private void UpdateProjectMessages(Guid projectId, ProjectMessageSource messagesSource, ProjectMessage[] messages)
		{
			UnitOfWork.AddProjectMessageUpdateCallback(() => _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
				projectId,
				messagesSource,
				messages.ToArray()));
		}

		private ITemplateCalendarCalculationContext CreateTemplateCalendarContext(
			Guid templateId,
			string templateName,
			TemplateCalendarCalculationResult result,
			List<ProjectMessage> projectMessages,
			Dictionary<Guid, decimal> classificationFactorLookups)
		{
			return new TemplateCalendarCalculationContext(
				templateId,
				templateName,
				classificationFactorLookups,
				result.LineResults,
				ProjectMessageSource.ResourceTemplates,
				projectMessages);
		}

		/// <summary>
		/// Template id, merged variables, calendar totals, the result's line collection, the
		/// formula executor and the shared message list are passed in that order, with a constant
		/// 1m as the final argument.
		/// </summary>
		private ResourceCalculationSheetCalculationContext CreateContext(Guid projectId, Guid templateId, string templateName, ResourceCalculationSheetCalculationResult results, IEnumerable<IManagedDefine> managedDefines, List<ProjectMessage> projectMessages)
		{
			return new ResourceCalculationSheetCalculationContext(
				templateId,
				GetGlobalVariables(projectId, managedDefines),
				templateName,
				GetCalendarTotals(templateId),
				results.LineResults,
				_sheetLineFormulaExecutor,
				projectMessages,
				1m);
		}

		/// <summary>
		/// Reads the calendar results repository for each template and returns null when no
		/// calendar result has a matching TemplateId.
		/// </summary>
		private ITemplateCalendarCalculatedTotals GetCalendarTotals(Guid templateId)
		{
			return _templateCalendarCalculationResultsRepository
				.GetForRead(_projectId, false)
				.Items.FirstOrDefault(x => x.TemplateId == templateId);

		}

		/// <summary>
		/// Sheet-level managed defines go into their own GlobalVariables, passed in the last slot,
		/// while the project global defines take the first; the four middle slots are null.
		/// </summary>
		private Variables GetGlobalVariables(Guid projectId, IEnumerable<IManagedDefine> managedDefines)
		{
			var calculationGlobalDefinesFromSheet = new GlobalVariables();

			foreach (IManagedDefine managedDefine in managedDefines)
			{
				calculationGlobalDefinesFromSheet.SetValue(managedDefine.Name, managedDefine.Value,
					managedDefine.Description, managedDefine.Reference);
			}

			return new Variables(GetGlobalDefines(projectId), null, null, null, null, calculationGlobalDefinesFromSheet);
		}

		/// <summary>
		/// A null DTO from the query service yields an empty variable set instead of an error.
		/// </summary>
		private GlobalVariables GetGlobalDefines(Guid projectId)
		{
			var calculationGlobalDefines = new GlobalVariables();
			GlobalDefineListDto globalDefines = _globalDefineQueryDomainService.GetGlobalDefines(projectId);
			if (globalDefines != null)
			{
				foreach (GlobalDefineDto globalDefine in globalDefines.GlobalDefines)
				{
					calculationGlobalDefines.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description, globalDefine.Reference);
				}
			}


			return calculationGlobalDefines;
		}
	}
}
