/*
 * Wraps the list of cash flow calendars as the CashFlow section of the project properties, keeping
 * the caller's list reference rather than a copy.
 */
using System.Collections.Generic;

using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

public class ProjectPropertiesCashFlowClientDataModel : IProjectPropertiesClientDataModel
{
	public ProjectPropertiesCashFlowClientDataModel(
		List<CashFlowCalendarClientDataModel> calendars
	)
	{
		Calendars = calendars;
	}

	public List<CashFlowCalendarClientDataModel> Calendars { get; set; }

	public ProjectPropertiesSection Section => ProjectPropertiesSection.CashFlow;
}
