/*
 * Builds all paste conflict decisions for one cost estimate clipboard model. It creates one
 * decisions object seeded with the default decisions and lets each registered extractor add to it
 * in turn. Because every extractor writes into that same object, a later extractor sees what
 * earlier ones wrote, and the ProcessOrder sort fixes that sequence. Whether the paste comes from
 * the open project decides which extractors take part.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate
{
    /// <summary>
    /// Runs every cost estimate conflict extractor over one pasted cost estimate, in ascending
    /// ProcessOrder, into one decisions object. A paste from the same project runs only the
    /// extractors flagged ApplicableToSameProjectPastes.
    /// </summary>
    public class CostEstimateConflictExtractor : IAllCostEstimateConflictExtractor
    {
        private readonly ICurrentProject _currentProject;
        private readonly IEnumerable<ICostEstimateConflictExtractor> _conflictExtractors;
        private readonly IConflictResolutionDefaultDecisionsResolutionService _conflictResolutionDefaultDecisionsResolutionService;

        public CostEstimateConflictExtractor(
            ICurrentProject currentProject,
            IEnumerable<ICostEstimateConflictExtractor> conflictExtractors,
            IConflictResolutionDefaultDecisionsResolutionService conflictResolutionDefaultDecisionsResolutionService)
        {
            _currentProject = currentProject;
            _conflictExtractors = conflictExtractors;
            _conflictResolutionDefaultDecisionsResolutionService = conflictResolutionDefaultDecisionsResolutionService;
        }

        public CostEstimateConflictResolutionDecisions GetAllConflicts(CostEstimateClipboardModel model, ResolutionScope resolutionScope)
        {
            var defaultDecisions = _conflictResolutionDefaultDecisionsResolutionService.GetDefaultDecisions();
            // Every extractor writes into this single instance, and the caller's resolution scope
            // travels with it rather than being chosen here.
            var result = new CostEstimateConflictResolutionDecisions(defaultDecisions, resolutionScope);

            // Compared once before the loop, so every extractor is filtered against the same
            // answer.
            var isSameProject = model.ProjectId == _currentProject.Id;
            // OrderBy is a stable sort, so extractors with equal ProcessOrder run in the order the
            // enumerable yields them.
            _conflictExtractors.OrderBy(i => i.ProcessOrder)
                .ForEach(i =>
                {
                    if (!isSameProject || i.ApplicableToSameProjectPastes)
                    {
                        i.PopulateResolutionDecision(model, result);
                    }
                });

            return result;
        }
    }
}
