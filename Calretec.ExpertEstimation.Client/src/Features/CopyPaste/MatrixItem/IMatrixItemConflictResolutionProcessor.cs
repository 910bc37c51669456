/*
 * Contract that resolves conflicts for clipboard matrix items pasted into the matrix with the
 * given id, under a resolution scope, returning matrix item conflict results.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.MatrixItem
{
    public interface IMatrixItemConflictResolutionProcessor
    {
        MatrixItemConflictResults ResolveAnyConflicts(Guid matrixId,
            ResolutionScope resolutionScope,
            IEnumerable<MatrixItemClipboardModel> clipboardModels);
    }
}
