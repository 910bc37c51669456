/*
 * Records one allocation as a matrix id, a matrix template id and an estimate line id.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces.CodeSets
{
    public interface ICodeMatrixTemplateCostEstimateLineAllocation : IGetPersisted
    {
        Guid MatrixId { get; }
        Guid MatrixTemplateId { get; }
        Guid EstimateLineId { get; }
    }
}
