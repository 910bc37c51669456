/*
 * Ties one matrix id to a mutable list of matrix template ids.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces.CodeSets
{
    public interface ICodeMatrixTemplateAllocation : IGetPersisted
    {
        Guid MatrixId { get; }
        List<Guid> MatrixTemplateIds { get; }
    }
}
