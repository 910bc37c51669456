/*
 * Provides shared lookups for the code-allocation report builders. Derived services call these
 * protected helpers to read a project's messages, code sets and resources, and to turn code sets
 * into summaries sorted by name. Each Try method returns false, rather than throwing, when its
 * repository gives back no aggregate or no items. The injected dependencies are only read and are
 * kept for the life of the service.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Repositories;
    using ExpertEstimation.Dtos.Projects;
    using ExpertEstimation.Dtos.Reports;
    using ExpertEstimation.Interfaces;
    using ExpertEstimation.Interfaces.CodeSets;
    using Services.Query;

    public abstract class CodeAllocationsReportFactoryServiceBase : DomainService
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryService;
        private readonly IResourceScheduleRepository _resourceRepository;

        protected CodeAllocationsReportFactoryServiceBase(IProjectMessagesQueryDomainService projectMessageQueryService,
            ICodeSetRepository codeSetRepository, IResourceScheduleRepository resourceRepository)
        {
            _codeSetRepository = codeSetRepository;
            _projectMessagesQueryService = projectMessageQueryService;
            _resourceRepository = resourceRepository;
        }

        protected IEnumerable<ProjectMessageDto> GetProjectMessages(Guid projectId)
        {
            return _projectMessagesQueryService.GetProjectMessageDtos(projectId).ProjectMessages;
        }

        /// <summary>
        /// A null aggregate or a null Items collection leaves codeSets null and returns false. An
        /// empty collection still returns true, with an empty array.
        /// </summary>
        protected bool TryGetCodeSets(Guid projectId, out ICodeSet[] codeSets)
        {
            codeSets = _codeSetRepository.GetForRead(projectId)?.Items?.ToArray();
            return codeSets != null;
        }

        /// <summary>
        /// Picks the code set with the given id, or else the first one by Name. An unknown id also
        /// falls back to the first one by name, so false comes back only when codeSets is empty.
        /// SingleOrDefault throws if two code sets share the requested id.
        /// </summary>
        protected bool TryGetCodeSet(ICodeSet[] codeSets, Guid? codeSetId, out ICodeSet codeSet)
        {
            codeSet = null;
            codeSet = codeSetId.HasValue
                ? codeSets.SingleOrDefault(item => item.Id == codeSetId)
                : codeSets.OrderBy(item => item.Name).FirstOrDefault();

            if (codeSet == null)
                codeSet = codeSets.OrderBy(item => item.Name).FirstOrDefault();

            return codeSet != null;
        }

        protected bool TryGetResources(Guid projectId, out IDictionary<Guid, IUpdatableResource> resources)
        {
            resources = _resourceRepository.GetForRead(projectId)?.ItemsById;
            return resources != null;
        }

        /// <summary>
        /// Summary rows come out in Name order, one row per code set, each carrying only its id and
        /// name.
        /// </summary>
        protected CodeSetSummaryForReportDto[] GetCodeSetsDto(IEnumerable<ICodeSet> codeSets)
        {
            return codeSets.OrderBy(item => item.Name).Select((Func<ICodeSet, CodeSetSummaryForReportDto>)(codeSet =>
                new CodeSetSummaryForReportDto()
                    {CodeSetId = codeSet.Id, CodeSetName = codeSet.Name})).ToArray();
        }
    }
}
