namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Calculations.Contexts;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;

    /// <summary>
    /// Resource calculation sheet line calculation result interface.
    /// </summary>
    public interface IResourceCalculationSheetLineCalculationResult : ICalculationResult<IResourceCalculationSheetLine>, IGetPersisted
    {
        /// <summary>
        /// Gets or sets the id of the <see cref="IResourceCalculationSheetLine"/>.
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the line number of the <see cref="IResourceCalculationSheetLine"/>.
        /// </summary>
        int LineNumber { get; set; }

        /// <summary>
        /// Gets or sets the compiled formula.
        /// </summary>
        IFormula<ResourceCalculationSheetLineCalculationContext> CompiledFormula { get; set; }

        /// <summary>
        /// Gets or sets the total cost for this line.
        /// </summary>
        decimal? Total { get; set; }

        /// <summary>
        /// Gets or sets the number result of the formula.
        /// </summary>
        decimal? FormulaResult { get; set; }

        /// <summary>
        /// Gets a value indicating whether the line is a summation line.
        /// </summary>
        bool IsSummationLine { get; }

        /// <summary>
        /// Gets the collection of <see cref="IReferenceDefine"/> that are referenced by the line.
        /// </summary>
        Dictionary<string, IReferenceDefine> ReferencedDefines { get; }

        /// <summary>
        /// Gets or sets the formula error on the line.
        /// </summary>
        string FormulaError { get; set; }

        /// <summary>
        /// Gets or sets the value of the line.
        /// </summary>
        decimal? Value { get; set; }
    }
}
