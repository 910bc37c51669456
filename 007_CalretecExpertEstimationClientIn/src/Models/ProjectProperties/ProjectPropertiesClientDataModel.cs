using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

/// <summary>
/// Holds every project properties section both as a typed property and in a lookup keyed by each
/// model's own Section value.
/// </summary>
public class ProjectPropertiesClientDataModel
{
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
	/// Throws KeyNotFoundException for a section that was not registered, and InvalidCastException
	/// when T does not match the stored model's type.
	/// </summary>
	public T GetModelForSection<T>( ProjectPropertiesSection section )
	{
		return (T)_modelBySection[section];
	}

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
	public ProjectPropertiesSpreadClientDataModel Spreading { get; }
	public ProjectPropertiesTaxInformationClientDataModel TaxInformation { get; }
	public ProjectPropertiesTermsAndConditionsClientDataModel TermsAndConditions { get; }
	public ProjectPropertiesDatesClientDataModel Dates { get; }
	public ProjectPropertiesProjectMessagesClientDataModel ProjectMessages { get; }
	public ProjectPropertiesWorkflowClientDataModel Workflow { get; }
}
