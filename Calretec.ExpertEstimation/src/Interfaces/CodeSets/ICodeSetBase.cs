using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Interfaces.CodeSets
{
    /// <summary>
    /// Fields shared by code sets.
    /// </summary>
    public interface ICodeSetBase : IEntity, IIdentifiable, IHaveAName
    {
        string Description { get; }
        string Reference { get; }
        /// <summary>
        /// When true, code values come from spread results rather than from unspread values.
        /// </summary>
        bool ValuesCalculatedBasedOnSpreadResults { get; }
        /// <summary>
        /// Defines if a code set is used to allocate Cash Schedule rows (<see cref="Enums.CodeSetFunction.Standard"/>),
        /// or whether it is used to not allocate any usages such as Cost Estimate Lines
        /// (<see cref="Enums.CodeSetFunction.PostCalculationItemsOnly"/>).
        /// </summary>
        CodeSetInheritAllocationsMode InheritAllocationsMode { get; }
    }
}
