/*
 * Client model of a cash flow calendar: a fixed id, a name, the working days value and a list of
 * non-working periods, all taken as given without checks.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

public class CashFlowCalendarClientDataModel
{
	public CashFlowCalendarClientDataModel
	(
		Guid id,
		string name,
		Weekdays workingDays,
		List<CashFlowCalendarNonWorkingDayClientDataModel> nonWorkingDays
	)
	{
		this.Id = id;
		Name = name;
		WorkingDays = workingDays;
		// The list reference is stored, not copied, so adding or removing periods through the
		// caller's list changes this calendar too.
		NonWorkingDays = nonWorkingDays;
	}

	public Guid Id { get; }
	public string Name { get; set; }
	public Weekdays WorkingDays { get; set; }
	public List<CashFlowCalendarNonWorkingDayClientDataModel> NonWorkingDays { get; set; }
}
