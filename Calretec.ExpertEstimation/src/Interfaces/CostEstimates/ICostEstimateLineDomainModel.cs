/*
 * One cost estimate line: its number, description, formula, entered values, optional resource and
 * matrix item, and text formatting. Only the formula and the resource can be changed through it,
 * and each setter returns a bool.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;
using System;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Interfaces.CostEstimates
{
    public interface ICostEstimateLineDomainModel : IIdentifiable
    {
        int LineNumber { get; }
        string Description { get; }
        string Formula { get; }
        /// <summary>
        /// These values are nullable, so a value that was never entered stays separate from an
        /// entered zero.
        /// </summary>
        decimal? EnteredQuantity { get; }
        decimal? EnteredProduction { get; }
        decimal? EnteredNumber { get; }
        Guid? ResourceId { get; }
        bool IsExcluded { get; }
        bool IsEligibleForProrata { get; }
        MatrixItemIdentifier MatrixItemIdentifier { get; }

        Color? Highlight { get; }
        bool IsBold { get; }
        bool IsItalics { get; }
        bool IsUnderlined { get; }
        string Tags { get; }

        bool SetFormula(string formula);
        bool SetResource(Guid? resourceId);
    }
}
