/*
 * Builds all conflict decisions for one pasted cost schedule, in the same way as the cost estimate
 * extractor. It creates one decisions object seeded with the default decisions and lets each
 * registered extractor add its findings, so every extractor writes into that same object.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostSchedule
{
    /// <summary>
    /// Runs every cost schedule conflict extractor over one pasted schedule, in ascending ProcessOrder,
    /// into one decisions object. A paste from the same project runs only the extractors flagged
    /// ApplicableToSameProjectPastes.
    /// </summary>
    public class CostScheduleConflictExtractor : IAllCostScheduleConflictExtractor
    {
        private readonly ICurrentProject _currentProject;
        private readonly IEnumerable<ICostScheduleConflictExtractor> _conflictExtractors;
        private readonly IConflictResolutionDefaultDecisionsResolutionService _conflictResolutionDefaultDecisionsResolutionService;

        public CostScheduleConflictExtractor(
            ICurrentProject currentProject,
            IEnumerable<ICostScheduleConflictExtractor> conflictExtractors,
            IConflictResolutionDefaultDecisionsResolutionService conflictResolutionDefaultDecisionsResolutionService)
        {
            _currentProject = currentProject;
            _conflictExtractors = conflictExtractors;
            _conflictResolutionDefaultDecisionsResolutionService = conflictResolutionDefaultDecisionsResolutionService;
        }

        public CostScheduleConflictResolutionDecisions GetAllConflicts(ICostScheduleClipboardModel<CostScheduleItemClipboardModel> dto)
        {
            var defaultDecisions = _conflictResolutionDefaultDecisionsResolutionService.GetDefaultDecisions();
            // Scope is always Global here, whereas the cost estimate extractor takes it from its
            // caller.
            var result = new CostScheduleConflictResolutionDecisions(defaultDecisions, ResolutionScope.Global);

            var isSameProject = dto.ProjectId == _currentProject.Id;
            // OrderBy is stable, so equal ProcessOrder values keep the enumerable's order. Since
            // every extractor writes to the same result, this order decides which write comes
            // last.
            _conflictExtractors.OrderBy(i => i.ProcessOrder)
                .ForEach(i =>
                {
                    if (!isSameProject || i.ApplicableToSameProjectPastes)
                    {
                        i.PopulateResolutionDecision(dto, result);
                    }
                });

            return result;
        }
    }
}
