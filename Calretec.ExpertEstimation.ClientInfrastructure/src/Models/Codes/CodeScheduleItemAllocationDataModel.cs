/*
 * Immutable record of one allocation of a code to a schedule item, with its percentage and
 * allocation type; every value is fixed by the constructor.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;

using System;
using Calretec.ExpertEstimation.Enums;

public class CodeScheduleItemAllocationDataModel
{
	public CodeScheduleItemAllocationDataModel(
		Guid codeId,
		Guid id,
		Guid scheduleItemId,
		decimal allocatedPercentage,
		CodeAllocationType allocationType)
	{
		CodeId = codeId;
		Id = id;
		ScheduleItemId = scheduleItemId;
		AllocatedPercentage = allocatedPercentage;
		AllocationType = allocationType;
	}

	public Guid CodeId { get; }
	public Guid Id { get; }
	public Guid ScheduleItemId { get; }
	/// <summary>
	/// Stored as given, with no range check.
	/// </summary>
	public decimal AllocatedPercentage { get; }
	public CodeAllocationType AllocationType { get; }
}
