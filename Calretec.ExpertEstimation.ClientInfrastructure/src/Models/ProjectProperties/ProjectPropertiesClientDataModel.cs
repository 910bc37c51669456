/*
 * Builds a client-side view of a project's property sections from a server DTO and offers each
 * section two ways: as a typed property, and by its section enum. Create reads each part of the
 * DTO and turns null collections into empty lists or dictionaries. It builds one model per section
 * and passes them to the constructor by position. The constructor stores every model and then
 * registers each one in a dictionary under the Section value the model reports. GetModelForSection
 * later reads that dictionary and casts the result, so a lookup returns the same instance as the
 * matching property.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

/// <summary>
/// Holds every project properties section both as a typed property and in a lookup keyed by each
/// model's own Section value.
/// </summary>
public class ProjectPropertiesClientDataModel
{
	/// <summary>
	/// The key is the value each model reports through its own Section property, not the
	/// constructor parameter the model came in through. The field is private and only the
	/// constructor writes to it, so its contents stay fixed after construction.
	/// </summary>
	private readonly
		Dictionary<ProjectPropertiesSection, IProjectPropertiesClientDataModel>
		_modelBySection = new();

	/// <summary>
	/// Every section argument must be non-null, since its Section is read in the constructor.
	/// </summary>
	public ProjectPropertiesClientDataModel
	(
		Guid projectId,
		ProjectPropertiesDetailsClientDataModel details,
		ProjectPropertiesDisplayClientDataModel display,
		ProjectPropertiesCashFlowClientDataModel cashFlow,
		ProjectPropertiesLinkedProjectsClientDataModel linkedProjects,
		ProjectPropertiesOpeningNoteClientDataModel openingNote,
		ProjectPropertiesCalculationsClientDataModel calculations,
		ProjectPropertiesCurrenciesClientDataModel currencies,
		ProjectPropertiesResourcesClientDataModel resources,
		ProjectPropertiesSchedulesClientDataModel schedules,
		ProjectPropertiesSpreadClientDataModel spreading,
		ProjectPropertiesTaxInformationClientDataModel taxInformation,
		ProjectPropertiesTermsAndConditionsClientDataModel termsAndConditions,
		ProjectPropertiesDatesClientDataModel dates,
		ProjectPropertiesProjectMessagesClientDataModel projectMessages,
		ProjectPropertiesWorkflowClientDataModel workflow
	)
	{
		// The properties are assigned before the lookup is filled, but neither step depends on the
		// other. A null section argument is stored here without complaint and then fails when its
		// Section is read below.
		ProjectId = projectId;
		Details = details;
		Display = display;
		CashFlow = cashFlow;
		LinkedProjects = linkedProjects;
		OpeningNote = openingNote;
		Calculations = calculations;
		Currencies = currencies;
		Resources = resources;
		Schedules = schedules;
		Spreading = spreading;
		TaxInformation = taxInformation;
		TermsAndConditions = termsAndConditions;
		Dates = dates;
		ProjectMessages = projectMessages;
		Workflow = workflow;

		// The indexer overwrites entries, so if two models reported the same Section the later one
		// would replace the earlier one in the lookup without error.
		_modelBySection[details.Section] = details;
		_modelBySection[display.Section] = display;
		_modelBySection[cashFlow.Section] = cashFlow;
		_modelBySection[linkedProjects.Section] = linkedProjects;
		_modelBySection[openingNote.Section] = openingNote;
		_modelBySection[calculations.Section] = calculations;
		_modelBySection[currencies.Section] = currencies;
		_modelBySection[resources.Section] = resources;
		_modelBySection[schedules.Section] = schedules;
		_modelBySection[spreading.Section] = spreading;
		_modelBySection[taxInformation.Section] = taxInformation;
		_modelBySection[termsAndConditions.Section] = termsAndConditions;
		_modelBySection[dates.Section] = dates;
		_modelBySection[projectMessages.Section] = projectMessages;
		_modelBySection[workflow.Section] = workflow;
	}

	/// <summary>
	/// The sections of the project's properties as the server gives them (an empty list where the
	/// server gives none).
	/// </summary>
	public static ProjectPropertiesClientDataModel Create( ProjectPropertiesDto dto )
	{
		// A null source becomes an empty sequence, so every mapped collection is a List and never
		// null. For example, a calendar whose NonWorkingDays is null gets a list with zero
		// entries. ToList runs the projection right away, so each item is mapped once here rather
		// than each time the list is enumerated.
		List<TModel> Map<TDto, TModel>( IEnumerable<TDto> items, Func<TDto, TModel> map ) => ( items ?? Enumerable.Empty<TDto>() ).Select( map ).ToList();

		// These locals are shorthands only. These sub-objects and dto itself are dereferenced
		// without null checks, as are Display, CashFlow, LinkedProjects, OpeningNote, Currency,
		// Schedules, TaxInfo, TsAndCs, ProjectMessages and Workflow. A null at any of them throws
		// NullReferenceException.
		var details = dto.Details;
		var calculations = dto.Calculations;
		var resources = dto.Resources;
		var spread = dto.Spread;
		var dates = dto.ProjectDates;
		// Arguments are matched by position, so their order must follow the constructor's
		// parameter order. A null formatting Colour becomes the default Color value; any other
		// value is cast to Color. A null LinkedProjectInformation, or a null Projects inside it,
		// gives a new empty dictionary, and the same is done for a null
		// ResourceLastModifiedAgeLimit. Margins are converted by
		// ProjectPropertiesMarginDataModel.Create. Calendars map their NonWorkingDays through a
		// nested Map call.
		return new ProjectPropertiesClientDataModel(
			dto.ProjectId,
			new ProjectPropertiesDetailsClientDataModel( details.Name, details.ProjectNameForReporting, details.TenderNumber, details.Client,
				details.Description, details.ProjectType, details.ProjectStatus, details.ProjectReferenceCode ),
			new ProjectPropertiesDisplayClientDataModel( Map( dto.Display.FormattingElements, element =>
				new ProjectPropertiesDisplayFormattingElementClientDataModel( element.Element, element.Override, element.Colour == null ? default( System.Windows.Media.Color ) : (System.Windows.Media.Color)element.Colour ) ) ),
			new ProjectPropertiesCashFlowClientDataModel( Map( dto.CashFlow.Calendars, calendar => new CashFlowCalendarClientDataModel( calendar.Id, calendar.Name,
				calendar.WorkingDays, Map( calendar.NonWorkingDays, day => new CashFlowCalendarNonWorkingDayClientDataModel( day.Name, day.StartDate, day.FinishDate ) ) ) ) ),
			new ProjectPropertiesLinkedProjectsClientDataModel( dto.LinkedProjects.LinkedProjectInformation?.Projects ?? new Dictionary<Guid, byte[]>() ),
			new ProjectPropertiesOpeningNoteClientDataModel( dto.OpeningNote.OpeningNote, dto.OpeningNote.HasOpeningNote ),
			new ProjectPropertiesCalculationsClientDataModel( calculations.IncludeProvisionalSumsInContractValueMargin, calculations.CalculateContractValueMarginsAsOne,
				calculations.CalculateResourceUnitsPerUnit, calculations.CalculateUnfinishedTotals, ProjectPropertiesMarginDataModel.Create( calculations.Margins ) ),
			new ProjectPropertiesCurrenciesClientDataModel( dto.Currency.ProjectBaseCurrency, Map( dto.Currency.ProjectCurrencies, currency =>
				new ProjectCurrencyClientDataModel( currency.CurrencyCode, currency.CurrencyName, currency.BaseCurrencyToCurrency, currency.CurrencyToBaseCurrency ) ) ),
			new ProjectPropertiesResourcesClientDataModel( resources.CalculateResourceSellRateType, resources.EnforceUppercaseResourceNames,
				resources.ForceNewResourceNamesToUpper, resources.OtherResourceTypeTitle,
				Map( resources.ResourceUserColumns, column => new ProjectPropertiesResourceUserColumnClientDataModel( column.Id, column.Name, column.Description, column.Reference ) ),
				resources.ResourceLastModifiedAgeLimit ?? new Dictionary<Calretec.ExpertEstimation.Enums.ResourceType, int?>() ),
			new ProjectPropertiesSchedulesClientDataModel( Map( dto.Schedules.ProjectUserColumns, column =>
				new ProjectPropertiesScheduleUserColumnClientDataModel( column.Id, column.Name, column.Description, column.Reference ) ) ),
			new ProjectPropertiesSpreadClientDataModel( spread.AlwaysRoundupSellRates, spread.SellTotalRoundToDecimalPlaces, spread.MiscloseThreshold,
				Map( spread.RoundingBrackets, bracket => new ProjectPropertiesSpreadRoundingBracketClientDataModel( bracket.ValueUpTo, bracket.RoundToDecimalPlaces, bracket.IsRateOnly ) ),
				spread.AllocationsReceiveNormalSpread, spread.AllocationsBeforeHiddenSpread, spread.AllocationsBeforeOverheadSpread,
				spread.AllocationsBeforeRiskAndOpportunitySpread, spread.AllocationsBeforePreMarginSpread, spread.AllocationsBeforeMarginSpread,
				spread.AllocationsBeforePostMarginSpread, spread.SpreadCalculationType, spread.SpreadAllocationToZeroValueType,
				spread.EffectiveMarkupUpperThreshold, spread.EffectiveMarkupLowerThreshold, spread.RateOnlyItemsUseSameRoundingRulesAsContributingItems,
				spread.LockedSellRatesNominatedValuesAreSubjectToRounding ),
			new ProjectPropertiesTaxInformationClientDataModel( dto.TaxInfo.ProvisionalSumValuesAreInclusiveOfTax, dto.TaxInfo.SalesTaxRate, dto.TaxInfo.SalesTaxName ),
			new ProjectPropertiesTermsAndConditionsClientDataModel( dto.TsAndCs.TermsAndConditions ),
			new ProjectPropertiesDatesClientDataModel( dates.Created, dates.LastModified, dates.SubmissionDueDate, dates.SubmittedDate ),
			new ProjectPropertiesProjectMessagesClientDataModel( Map( dto.ProjectMessages.ProjectMessageDefinedLevels, message =>
				new ProjectPropertiesProjectMessageClientDataModel( message.Name, message.DisplayName, message.Description, message.CurrentLevel, message.DefaultLevel, message.Heading ) ) ),
			new ProjectPropertiesWorkflowClientDataModel( dto.Workflow.CheckCostEstimatesAreReadOnly, dto.Workflow.FinishedCostEstimatesAreReadOnly ) );
	}

	/// <summary>
	/// Throws KeyNotFoundException for a section that was not registered, and InvalidCastException
	/// when T does not match the stored model's type.
	/// </summary>
	public T GetModelForSection<T>( ProjectPropertiesSection section )
	{
		// The cast works for the model's concrete type and for any base type or interface it
		// implements. For example, asking with the Section value that Dates reports, and with T as
		// ProjectPropertiesDatesClientDataModel, returns the same object as the Dates property.
		return (T)_modelBySection[section];
	}

	/// <summary>
	/// Of all these properties, only ProjectId has a setter; the section properties are fixed at
	/// construction. Changing ProjectId does not touch the section models or the lookup.
	/// </summary>
	public Guid ProjectId { get; set; }
	public ProjectPropertiesDetailsClientDataModel Details { get; }
	public ProjectPropertiesDisplayClientDataModel Display { get; }
	public ProjectPropertiesCashFlowClientDataModel CashFlow { get; }
	public ProjectPropertiesLinkedProjectsClientDataModel LinkedProjects { get; }
	public ProjectPropertiesOpeningNoteClientDataModel OpeningNote { get; }
	public ProjectPropertiesCalculationsClientDataModel Calculations { get; }
	public ProjectPropertiesCurrenciesClientDataModel Currencies { get; }
	public ProjectPropertiesResourcesClientDataModel Resources { get; }
	public ProjectPropertiesSchedulesClientDataModel Schedules { get; }
	/// <summary>
	/// Spreading is filled from the DTO's Spread part, through the constructor's spreading
	/// parameter.
	/// </summary>
	public ProjectPropertiesSpreadClientDataModel Spreading { get; }
	public ProjectPropertiesTaxInformationClientDataModel TaxInformation { get; }
	public ProjectPropertiesTermsAndConditionsClientDataModel TermsAndConditions { get; }
	public ProjectPropertiesDatesClientDataModel Dates { get; }
	public ProjectPropertiesProjectMessagesClientDataModel ProjectMessages { get; }
	public ProjectPropertiesWorkflowClientDataModel Workflow { get; }
}
