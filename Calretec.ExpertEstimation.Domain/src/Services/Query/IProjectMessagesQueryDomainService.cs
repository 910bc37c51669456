/*
 * Declares queries for a project's messages, as a response DTO, as entity lists filtered by none,
 * one or several sources, or as a count.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IProjectMessagesQueryDomainService
    {
        /// <summary>
        /// Returns a response DTO. The three methods below return List&lt;ProjectMessage&gt;
        /// instead.
        /// </summary>
        GetProjectMessagesResponse GetProjectMessageDtos(Guid projectId);
        List<ProjectMessage> GetProjectMessages(Guid projectId);

        List<ProjectMessage> GetProjectMessagesForSource(Guid projectId,
                                                         ProjectMessageSource projectMessageSource);

        /// <summary>
        /// Plural form of the method above, taking any enumerable of ProjectMessageSource values.
        /// </summary>
        List<ProjectMessage> GetProjectMessagesForSources(Guid projectId,
                                                          IEnumerable<ProjectMessageSource> projectMessageSources);
        /// <summary>
        /// The only member that wraps its input in RequestBase.
        /// </summary>
        GetProjectMessagesCountResponse GetProjectMessagesCountDto(RequestBase<GetProjectMessagesCountRequest> request);
    }
}
