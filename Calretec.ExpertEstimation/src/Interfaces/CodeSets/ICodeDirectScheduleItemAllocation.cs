/*
 * Extends a schedule item allocation and its percentage with an allocation type that can be read
 * and changed.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Interfaces.CodeSets
{
    public interface ICodeDirectScheduleItemAllocation : ICodeScheduleItemAllocation, IGetPersisted
    {
        CodeAllocationType AllocationType { get; }
        void SetAllocationType(CodeAllocationType allocationType);
    }
}
