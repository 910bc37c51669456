/*
 * Adds an allocation type, which can be read and changed, to a link between a schedule item and an
 * estimate line.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Interfaces.CodeSets
{
    public interface ICodeDirectScheduleCostEstimateLineAllocation : ICodeScheduleCostEstimateLineAllocation, IGetPersisted
    {
        CodeAllocationType AllocationType { get; }
        void SetAllocationType(CodeAllocationType allocationType);
    }
}
