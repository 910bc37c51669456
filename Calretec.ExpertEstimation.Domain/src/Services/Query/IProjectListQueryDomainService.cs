/*
 * Declares one query returning the project list as ProjectListNodeDto nodes.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	public interface IProjectListQueryDomainService
	{
		IEnumerable<ProjectListNodeDto> GetProjectsList();
	}
}
