using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.MatrixItem
{
    /// <summary>
    /// Asks the server which pasted matrix items clash with the items of the target matrix. An item
    /// the matrix already holds unchanged at its location (Equivalent) needs nothing and is left
    /// out; every other clash waits for the matrix item decision.
    /// </summary>
    public class MatrixDetailConflictExtractor : IMatrixDetailConflictExtractor
    {
        private readonly IMatrixItemsQueryService _matrixItemsQueryService;
        private readonly IConflictResolutionDefaultDecisionsResolutionService _conflictResolutionDefaultDecisionsResolutionService;

        public MatrixDetailConflictExtractor(
            IMatrixItemsQueryService matrixItemsQueryService,
            IConflictResolutionDefaultDecisionsResolutionService conflictResolutionDefaultDecisionsResolutionService)
        {
            _matrixItemsQueryService = matrixItemsQueryService;
            _conflictResolutionDefaultDecisionsResolutionService = conflictResolutionDefaultDecisionsResolutionService;
        }

        public MatrixItemConflictResolutionDecisions GetAllConflicts(
            Guid matrixId,
            ResolutionScope resolutionScope,
            IEnumerable<MatrixItemClipboardModel> models)
        {
            var defaultDecisions = _conflictResolutionDefaultDecisionsResolutionService.GetDefaultDecisions();
            var result = new MatrixItemConflictResolutionDecisions(defaultDecisions, resolutionScope);

            var itemsToPaste = models?.ToList() ?? new List<MatrixItemClipboardModel>();
            if (itemsToPaste.Count == 0)
            {
                return result;
            }

            var response = _matrixItemsQueryService.GetMatrixItemConflicts(new GetMatrixItemConflictsRequest
            {
                MatrixId = matrixId,
                ItemsToPaste = itemsToPaste
            });

            // The server links each clash to its pasted item by the item's clipboard model id.
            var conflictsByClipboardModelId = new Dictionary<Guid, MatrixItemConflictDto>();
            response.Conflicts.ForEach(conflict => conflictsByClipboardModelId[conflict.ClipboardModelId] = conflict);

            foreach (var item in itemsToPaste)
            {
                if (!conflictsByClipboardModelId.TryGetValue(item.ClipboardModelId, out var conflict))
                {
                    result.NonConflictingMatrixItems.Add(item);
                }
                else if (conflict.Conflict != MatrixItemConflictType.Equivalent)
                {
                    result.ConflictedMatrixItems[item] = conflict;
                }
            }

            return result;
        }
    }
}
