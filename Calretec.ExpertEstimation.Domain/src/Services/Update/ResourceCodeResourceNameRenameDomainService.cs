using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Refreshes every code, in every code set of a project, that is allocated to a renamed resource.
    /// </summary>
    public class ResourceCodeResourceNameRenameDomainService : DomainServiceThatWritesAggregates, IResourceCodeResourceNameRenameDomainService
    {
        private readonly ICodeSetRepository _codeSetRepository;

        public ResourceCodeResourceNameRenameDomainService(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public void UpdateAllocatedResourceName(Guid projectId, Guid resourceId)
        {
            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            var renamedCodes = new List<ICode>();

            foreach (var codeSet in codeSets.Items)
            {
                // Deferred query: it is enumerated by Any and again by AddRange.
                var matchingCodes = codeSet.Items.Where(code => code.ResourceIds.Contains(resourceId));
                if (matchingCodes.Any())
                {
                    // Scheduled once per code set that has at least one matching code.
                    UnitOfWork.ScheduleCalculation(projectId, Enums.ScheduledCalculationType.CodeAllocation, codeSet.Id);
                }
                renamedCodes.AddRange(matchingCodes);
            }

            // The fact is raised only when at least one code holds the resource.
            if (renamedCodes.Count != 0) DomainFacts.Raise(new CodeAllocatedResourceRenamed(projectId, renamedCodes.ToArray()));
        }
    }
}
