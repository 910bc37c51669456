/*
 * One cost estimate line with number, description, formula, entered quantity, production and
 * number, an optional resource, exclusion and prorata flags, tags and formatting. Entered values,
 * the matrix identifier and the bold, italic and underline flags are settable; the rest is
 * read-only.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;
using System;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICostEstimateLine : IGetPersisted
    {
        Guid Id { get; }
        int LineNumber { get; }
        string Description { get; }
        string Formula { get; }
        decimal? EnteredQuantity { get; set; }
        decimal? EnteredProduction { get; set; }
        decimal? EnteredNumber { get; set; }
        Guid? ResourceId { get; }
        bool IsExcluded { get; }
        bool IsEligibleForProrata { get; }
        MatrixItemIdentifier MatrixItemIdentifier { get; set; }
        Color? Highlight { get; }
        bool IsBold { get; set; }
        bool IsItalics { get; set; }
        bool IsUnderlined { get; set; }
        string Tags { get; }
    }
}
