/*
 * Contract that finds conflicts for clipboard matrix items within the matrix identified by a Guid,
 * under a given resolution scope, and returns matrix item decisions.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.MatrixItem
{
    public interface IMatrixDetailConflictExtractor
    {
        MatrixItemConflictResolutionDecisions GetAllConflicts(
            Guid matrixId,
            ResolutionScope resolutionScope,
            IEnumerable<MatrixItemClipboardModel> models);
    }
}
