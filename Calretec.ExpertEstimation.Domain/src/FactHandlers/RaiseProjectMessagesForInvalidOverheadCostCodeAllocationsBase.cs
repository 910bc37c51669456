/*
 * Records or clears a project message when a schedule item's contributing status clashes with
 * overhead code allocations. A derived handler calls RaiseProjectMessages with the item's state.
 * The method reads the messages stored for the CodeSetsAllocationsMismatchesToReviewShowAnalysis
 * source and consults the project's code sets only for a non-contributing item. It then writes the
 * changed list back through ReplaceMessagesForProjectSource, and messages from the same source for
 * other items pass through unchanged.
 */
using System;
using System.Linq;
using Autofac.Core;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers
{
    /// <summary>
    /// Being abstract, this class only runs through a derived handler. The unit of work goes to
    /// EventHandlerBase, and the three services are held for RaiseProjectMessages.
    /// </summary>
    public abstract class RaiseProjectMessagesForInvalidOverheadCostCodeAllocationsBase : EventHandlerBase
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;

        protected RaiseProjectMessagesForInvalidOverheadCostCodeAllocationsBase(IUnitOfWork unitOfWork,
                                                                                ICodeSetRepository codeSetRepository,
                                                                                IProjectMessageManagementDomainService
                                                                                    projectMessageManagementDomainService,
                                                                                IProjectMessagesQueryDomainService
                                                                                    projectMessagesQueryDomainService)
            : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
        }

        /// <summary>
        /// itemId is matched against code-set dictionary keys and also against message EntityId
        /// values, so it must be the id used in both places. When isContributing is true and no
        /// message of that exact type is stored, nothing is written.
        /// </summary>
        protected void RaiseProjectMessages(bool isContributing, Guid itemId, Guid projectId)
        {
            // The list is read before the branch because both the add path and the clear path
            // write it back whole, so the replace keeps whatever else the source held.
            var projectMessages =
                _projectMessagesQueryDomainService.GetProjectMessagesForSource(projectId,
                                                                               ProjectMessageSource
                                                                                   .CodeSetsAllocationsMismatchesToReviewShowAnalysis);

            if (!isContributing)
            {
                var isInvalidAllocation = false;

                // Code sets are only read for a non-contributing item; a contributing item never
                // needs them.
                var codeSets = _codeSetRepository.GetForRead(projectId);

                foreach (var codeset in codeSets.Items)
                {
                    // This is overwritten on each pass, so the break below is what keeps a true
                    // result. For code set A with no match followed by code set B with a code
                    // whose OverheadCostScheduleItems has itemId as a key, the loop stops at B
                    // with true.
                    isInvalidAllocation = codeset.Items.Any(
                        c => c.OverheadCostScheduleItems.ContainsKey(itemId) || c.OverheadCostScheduleCostEstimateLines.ContainsKey(itemId));

                    if (isInvalidAllocation)
                    {
                        break; //check is to return as soon as one instance is found
                    }
                }

                // When no allocation is found, the stored messages are left as they are rather
                // than rewritten.
                if (!isInvalidAllocation) return;

                projectMessages.Add(new CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage(itemId));
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId,
                                                                                       ProjectMessageSource
                                                                                           .CodeSetsAllocationsMismatchesToReviewShowAnalysis,
                                                                                       projectMessages.ToArray());
            }
            else if (
                projectMessages.Any(
                    pm => typeof (CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage) == pm.GetType()))
            {
                //this will clear the overhead allocation message for this entity id only
                var pms =
                    projectMessages.Where(
                        pm =>
                        pm.EntityId != itemId ||
                        typeof (CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage) != pm.GetType())
                                   .ToArray();

                // The kept set leaves out only this item's overhead allocation message, so other
                // items' overhead messages are kept.
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId,
                                                                                       ProjectMessageSource
                                                                                           .CodeSetsAllocationsMismatchesToReviewShowAnalysis,
                                                                                       pms);
            }
        }
    }
}
