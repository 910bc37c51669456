/*
 * The calculation result for one take-off line: its compiled formula, a nullable total, attribute
 * values, the defines it references and any formula error. It is also persisted.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.Contexts;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ITakeOffLineCalculationResult : ICalculationResult<ITakeOffLine>, IGetPersisted
    {
        Guid Id { get; set; }

        int LineNumber { get; set; }
        IFormula<TakeOffLineCalculationContext> CompiledFormula { get; set; }
        decimal? Total { get; set; }

        /// <summary>
        /// Attribute values are keyed by string here, while IUpdateableTakeOff keys them by Guid.
        /// </summary>
        IDictionary<string, decimal?> AttributeValues { get; set; }
        bool IsSummationLine { get; }
        Dictionary<string, IReferenceDefine> ReferencedDefines { get; }
        string FormulaError { get; set; }
        string Unit { get; set; }
    }
}
