namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    using System;
    using System.Collections.Generic;

    using Calculators;
    using Dtos;
    using WebServices.Shared;
    using ExpressionLanguage;

    /// <summary>
    /// Result of one cost schedule line; ReferencedDefines has a private setter and is never
    /// assigned here, so it stays null unless set elsewhere.
    /// </summary>
    public class CostScheduleLineCalculationResult : ICostScheduleLineCalculationResult
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identifier of the cost estimate line calculated.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the compiled formula used to calculate the item.
        /// </summary>
        public IFormula<CostScheduleLineCalculationContext> CompiledFormula { get; set; }

        /// <summary>
        /// Holds the result of the calculation (valid only if the line has a formula that evaluated).
        /// </summary>
        public decimal? CalculatedQuantity { get; set; }

        /// <summary>
        /// The reference defines used as part of the calculation.
        /// </summary>
        public Dictionary<string, ReferencedDefineDto> ReferencedDefines { get; private set; }

        /// <summary>
        /// Gets or sets the formulate error caused by an incorrect formula.
        /// </summary>
        public string FormulaError { get; set; }

        /// <summary>
        /// Nullable, so a result may have no line number.
        /// </summary>
        public int? LineNumber { get; set; }

        #endregion
    }
}
