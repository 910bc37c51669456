/*
 * Carries the project's calculation settings section: four switches, taken by the constructor in
 * the same order as the properties, and the array of margin models. Section always reports
 * ProjectCalculationSettings, so code that holds IProjectPropertiesClientDataModel values can tell
 * this section apart from the others.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

public class ProjectPropertiesCalculationsClientDataModel : IProjectPropertiesClientDataModel
{
	public ProjectPropertiesCalculationsClientDataModel
	(
		bool includeProvisionalSumsInContractValueMargin,
		bool calculateContractValueMarginsAsOne,
		bool calculateResourceUnitsPerUnit,
		bool calculateUnfinishedTotals,
		ProjectPropertiesMarginDataModel[] margins
	)
	{
		IncludeProvisionalSumsInContractValueMargin = includeProvisionalSumsInContractValueMargin;
		CalculateContractValueMarginsAsOne = calculateContractValueMarginsAsOne;
		CalculateResourceUnitsPerUnit = calculateResourceUnitsPerUnit;
		CalculateUnfinishedTotals = calculateUnfinishedTotals;
		// The margins array is stored by reference, so changes made to it through another
		// reference show up here.
		Margins = margins;
	}

	public bool IncludeProvisionalSumsInContractValueMargin { get; set; }
	public bool CalculateContractValueMarginsAsOne { get; set; }
	public bool CalculateResourceUnitsPerUnit { get; set; }
	public bool CalculateUnfinishedTotals { get; set; }
	public ProjectPropertiesMarginDataModel[] Margins { get; set; }

	public ProjectPropertiesSection Section => ProjectPropertiesSection.ProjectCalculationSettings;
}
