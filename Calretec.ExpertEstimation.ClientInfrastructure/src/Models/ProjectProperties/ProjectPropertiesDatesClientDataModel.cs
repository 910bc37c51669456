/*
 * Holds the project dates section: creation, last modification, submission due and submitted
 * times, each nullable so an unset date can be held, with Section fixed to ProjectDates.
 */
using System;

using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

public class ProjectPropertiesDatesClientDataModel : IProjectPropertiesClientDataModel
{
	public ProjectPropertiesDatesClientDataModel
	(
		DateTimeOffset? created,
		DateTimeOffset? lastModified,
		DateTimeOffset? submissionDueDate,
		DateTimeOffset? submittedDate
	)
	{
		// Dates are copied without ordering checks, so a submitted date earlier than the creation
		// date is accepted.
		Created = created;
		LastModified = lastModified;
		SubmissionDueDate = submissionDueDate;
		SubmittedDate = submittedDate;
	}

	public DateTimeOffset? Created { get; set; }
	public DateTimeOffset? LastModified { get; set; }
	public DateTimeOffset? SubmissionDueDate { get; set; }
	public DateTimeOffset? SubmittedDate { get; set; }

	public ProjectPropertiesSection Section => ProjectPropertiesSection.ProjectDates;
}
