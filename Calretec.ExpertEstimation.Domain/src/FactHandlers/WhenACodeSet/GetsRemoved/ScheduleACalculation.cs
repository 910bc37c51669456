/*
 * After code sets are removed, drops the code set allocation project messages whose entity id
 * matches a removed code set. The work is registered as a project message update callback on the
 * unit of work instead of running at once, so it runs only when the unit of work invokes its
 * callbacks. The remaining messages then replace the stored set for that source.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACodeSet.GetsRemoved
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<CodeSetsRemoved>
    {
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

        public ScheduleACalculation(IUnitOfWork unitOfWork,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IProjectMessageManagementDomainService projectMessageManagementDomainService
            )
            : base(unitOfWork)
        {
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
        }

        public void Handle(CodeSetsRemoved fact)
        {
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                // This is a lazy query, so it is enumerated again for each message tested below.
                var codeSetIds = fact.CodeSets.Select(cs => cs.Id);
                var newMessages = _projectMessagesQueryDomainService.GetProjectMessagesForSource(fact.ProjectId, ProjectMessageSource.CodeSetAllocations)
                    .Where(pm => !codeSetIds.Contains(pm.EntityId)).ToArray();
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(fact.ProjectId, ProjectMessageSource.CodeSetAllocations, newMessages);
            });
        }
    }
}
