/*
 * Carries the project currencies section: the base currency string and the list of currency
 * models, both stored as passed, with Section fixed to ProjectCurrencies.
 */
using System.Collections.Generic;

using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

public class ProjectPropertiesCurrenciesClientDataModel : IProjectPropertiesClientDataModel
{
	public ProjectPropertiesCurrenciesClientDataModel(
		string projectBaseCurrency,
		List<ProjectCurrencyClientDataModel> projectCurrencies
	)
	{
		ProjectBaseCurrency = projectBaseCurrency;
		// No check is made that the base currency appears among the codes in the list.
		ProjectCurrencies = projectCurrencies;
	}

	public string ProjectBaseCurrency { get; set; }
	public List<ProjectCurrencyClientDataModel> ProjectCurrencies { get; set; }

	public ProjectPropertiesSection Section => ProjectPropertiesSection.ProjectCurrencies;
}
