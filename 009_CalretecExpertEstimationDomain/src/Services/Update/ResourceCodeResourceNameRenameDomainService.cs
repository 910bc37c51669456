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
    /// Renames one allocated resource name across every code in every code set of a project.
    /// </summary>
    public class ResourceCodeResourceNameRenameDomainService : DomainServiceThatWritesAggregates, IResourceCodeResourceNameRenameDomainService
    {
        private readonly ICodeSetRepository _codeSetRepository;

        public ResourceCodeResourceNameRenameDomainService(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public void UpdateAllocatedResourceName(Guid projectId, string oldName, string newName)
        {
            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            var renamedCodes = new List<ICode>();

            foreach (var codeSet in codeSets.Items)
            {
                // Deferred query: it is enumerated by Any and again by AddRange, so it must be
                // evaluated before any rename changes ResourceNames.
                var matchingCodes = codeSet.Items.Where(code => code.ResourceNames.Contains(oldName));
                if (matchingCodes.Any())
                {
                    // Scheduled once per code set that has at least one matching code.
                    UnitOfWork.ScheduleCalculation(projectId, Enums.ScheduledCalculationType.CodeAllocation, codeSet.Id);
                }
                renamedCodes.AddRange(matchingCodes);
            }

            // Renames happen only after all code sets are scanned, so the matching above sees the
            // old names.
            renamedCodes.ForEach(code => code.UpdateResourceName(oldName, newName));

            // The fact is raised only when at least one code was renamed.
            if (renamedCodes.Count != 0) DomainFacts.Raise(new CodeAllocatedResourceRenamed(projectId, renamedCodes.ToArray()));
        }
    }
}
