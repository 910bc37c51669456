/*
 * Holds the project details section: names, tender number, client, description, type, status and
 * reference code, with Section fixed to ProjectDetails.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

public class ProjectPropertiesDetailsClientDataModel : IProjectPropertiesClientDataModel
{
	public ProjectPropertiesDetailsClientDataModel
	(
		string name,
		string projectNameForReporting,
		string tenderNumber,
		string client,
		string description,
		ProjectType projectType,
		ProjectStatus projectStatus,
		string projectReferenceCode
	)
	{
		Name = name;
		// The constructor takes the reporting name before the tender number, while the properties
		// are declared the other way round. Both are strings, so a swapped positional argument
		// still compiles; callers must follow the parameter order.
		ProjectNameForReporting = projectNameForReporting;
		TenderNumber = tenderNumber;
		Client = client;
		Description = description;
		ProjectType = projectType;
		ProjectStatus = projectStatus;
		ProjectReferenceCode = projectReferenceCode;
	}

	public string Name { get; set; }
	public string TenderNumber { get; set; }
	public string ProjectNameForReporting { get; set; }
	public string Client { get; set; }
	public string Description { get; set; }
	public ProjectType ProjectType { get; set; }
	public ProjectStatus ProjectStatus { get; set; }
	public string ProjectReferenceCode { get; set; }

	public ProjectPropertiesSection Section => ProjectPropertiesSection.ProjectDetails;
}
