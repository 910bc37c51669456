/*
 * Names one non-working period by its start and finish dates. Values are stored as given, with no
 * check that the start precedes the finish.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

public class CashFlowCalendarNonWorkingDayClientDataModel
{
	public CashFlowCalendarNonWorkingDayClientDataModel( string name, DateTime startDate, DateTime finishDate )
	{
		Name = name;
		StartDate = startDate;
		FinishDate = finishDate;
	}

	public string Name { get; set; }
	public DateTime StartDate { get; set; }
	public DateTime FinishDate { get; set; }
}
