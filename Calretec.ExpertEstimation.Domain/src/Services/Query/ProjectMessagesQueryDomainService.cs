/*
 * Reads a project's stored messages and returns them as raw entities, lists filtered by source,
 * de-duplicated DTOs or counts per level. Every method starts from the repository's read of the
 * project's messages, so each call loads them again and no state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectMessagesAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class ProjectMessagesQueryDomainService : DomainService, IProjectMessagesQueryDomainService
    {
        private readonly IProjectMessagesRepository _projectMessagesRepository;

        public ProjectMessagesQueryDomainService(IProjectMessagesRepository projectMessagesRepository)
        {
            _projectMessagesRepository = projectMessagesRepository;
        }

        /// <summary>
        /// Drops messages whose Level is 0, converts the rest to DTOs and removes duplicates with
        /// ProjectMessageComparer, keeping the first of each duplicate group in list order.
        /// </summary>
        public GetProjectMessagesResponse GetProjectMessageDtos(Guid projectId)
        {
            List<ProjectMessageDto> list = (from i in GetProjectMessages(projectId)
                                            where i.Level != 0
                                            select i.ToDto()).Distinct(ProjectMessageDto.ProjectMessageComparer).ToList();
            return new GetProjectMessagesResponse
            {
                ProjectMessages = list
            };
        }

        public List<ProjectMessage> GetProjectMessages(Guid projectId)
        {
            return _projectMessagesRepository.GetForRead(projectId, false).Messages;
        }

        public List<ProjectMessage> GetProjectMessagesForSource(Guid projectId, ProjectMessageSource projectMessageSource)
        {
            return (from i in GetProjectMessages(projectId)
                    where i.Source == projectMessageSource
                    select i).ToList();
        }

        /// <summary>
        /// Contains is evaluated once per message, so a lazily built source sequence is enumerated
        /// again for each one.
        /// </summary>
        public List<ProjectMessage> GetProjectMessagesForSources(Guid projectId, IEnumerable<ProjectMessageSource> projectMessageSources)
        {
            return (from i in GetProjectMessages(projectId)
                    where projectMessageSources.Contains(i.Source)
                    select i).ToList();
        }

        /// <summary>
        /// The project comes from the request's current context, not from a parameter. Each count
        /// walks the whole list on its own, and levels other than Error, Warning and Info fall into
        /// none of the three; for example, messages at Error, Error and Warning give 2, 1 and 0.
        /// </summary>
        public GetProjectMessagesCountResponse GetProjectMessagesCountDto(RequestBase<GetProjectMessagesCountRequest> request)
        {
            ProjectMessages forRead = _projectMessagesRepository.GetForRead(request.CurrentContext.ProjectId, false);
            return new GetProjectMessagesCountResponse
            {
                ProjectMessagesCount = new ProjectMessageCountDto
                {
                    ErrorCount = forRead.Messages.Count((ProjectMessage i) => i.Level == ProjectMessageLevel.Error),
                    WarningCount = forRead.Messages.Count((ProjectMessage i) => i.Level == ProjectMessageLevel.Warning),
                    InformationCount = forRead.Messages.Count((ProjectMessage i) => i.Level == ProjectMessageLevel.Info)
                }
            };
        }
    }
}
