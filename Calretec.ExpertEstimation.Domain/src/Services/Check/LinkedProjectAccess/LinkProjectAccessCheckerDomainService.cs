/*
 * Decides whether a project may use the projects it links to, either for one link with a supplied
 * password or for all links of a project. Every path ends in CheckLinkedProjectAccess, which
 * grants access in three cases: the linked project has no password or allows read-only access, the
 * stored access token matches, or a given password passes. CheckAccessToLinkedProjects reduces the
 * bulk result to at most one message and registers it with the unit of work for the
 * linked-projects source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.LinkedProjects;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.Check.LinkedProjectAccess;

public class LinkProjectAccessCheckerDomainService : DomainServiceThatWritesAggregates, ILinkProjectAccessCheckerDomainService
{
	private readonly IProjectRepository _projectRepository;

	private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

	public LinkProjectAccessCheckerDomainService(IUnitOfWork unitOfWork, IProjectRepository projectRepository, IProjectMessageManagementDomainService projectMessageManagementDomainService)
		: base(unitOfWork)
	{
		_projectRepository = projectRepository;
		_projectMessageManagementDomainService = projectMessageManagementDomainService;
	}

	public bool CheckAccessToLinkedProject(Guid projectId, Guid linkedProjectId, string linkedProjectPasswordHash)
	{
		Project readForProject = _projectRepository.GetForRead(projectId);
		Project readForLinkedProject = _projectRepository.GetForRead(linkedProjectId);
		return CheckLinkedProjectAccess(readForProject, readForLinkedProject, linkedProjectPasswordHash);
	}

	public void CheckAccessToLinkedProjects(Guid projectId)
	{
		Project readForProject = _projectRepository.GetForRead(projectId);
		Log.Verbose("[LPACDS] [UnitOfWork Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] {method} - [ProjectId: {projectId} Linked Project Count: {linkedProjectCount}]", base.UnitOfWork.Id, base.UnitOfWork.CorrelationId, "CheckAccessToLinkedProjectFor", projectId, readForProject.LinkedProjects.Count);
		// No password lookup is passed, so only the password-free and access-token rules can
		// succeed here; the project is loaded again inside that call.
		bool flag = GetInvalidLinkedProjectIds(projectId).Count > 0;
		List<ProjectMessage> messages = new List<ProjectMessage>();
		if (flag)
		{
			messages.Add(new LinkedProjectsIncorrectPasswordsProjectMessage());
		}
		base.UnitOfWork.AddProjectMessageUpdateCallback(delegate
		{
			_projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.LinkedProjects, messages.ToArray());
		});
	}

	public List<Guid> GetInvalidLinkedProjectIds(Guid projectId, Dictionary<Guid, string> linkedProjectPasswordLookup = null)
	{
		Project readForProject = _projectRepository.GetForRead(projectId);
		List<Guid> invalidLinkedProjectIds = new List<Guid>();
		// When a lookup is supplied, its keys replace the project's own linked-project ids as the
		// set to check. Ids the repository does not return are never iterated and so are never
		// reported invalid.
		Guid[] linkedProjectIds = ((linkedProjectPasswordLookup != null) ? linkedProjectPasswordLookup.Keys.ToArray() : readForProject.LinkedProjects.Keys.ToArray());
		List<Project> manyForRead = _projectRepository.GetManyForRead(linkedProjectIds).ToList();
		foreach (KeyValuePair<Guid, Project> item in manyForRead.ToDictionaryWithCapacity((Project p) => p.Id))
		{
			string linkedProjectPassword = null;
			// An id absent from the lookup, or a missing lookup, leaves the password null, so only
			// the other two rules apply.
			linkedProjectPasswordLookup?.TryGetValue(item.Key, out linkedProjectPassword);
			if (!CheckLinkedProjectAccess(readForProject, item.Value, linkedProjectPassword))
			{
				invalidLinkedProjectIds.Add(item.Key);
			}
		}
		return invalidLinkedProjectIds;
	}

	public bool CheckLinkedProjectAccess(Project project, Project linkedProject, string linkedProjectPassword = null)
	{
		if (!linkedProject.HasPassword || linkedProject.AllowReadOnlyAccess)
		{
			return true;
		}
		// The token stored on the linking project for this link must equal the linked project's
		// current AccessToken.
		if (project.LinkedProjects.TryGetValue(linkedProject.Id, out var value) && linkedProject.AccessToken == value)
		{
			return true;
		}
		if (linkedProjectPassword != null && linkedProject.IsPassword(linkedProjectPassword))
		{
			return true;
		}
		return false;
	}
}
