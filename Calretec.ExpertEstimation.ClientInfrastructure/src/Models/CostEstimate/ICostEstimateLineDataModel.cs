/*
 * Describes one read-only cost estimate line: numbering, name, formula and tags, nullable numeric
 * inputs, an exclusion flag, text formatting, the resource unit, a matrix item identifier and an
 * optional highlight.
 */
using System;
using System.Windows.Media;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    public interface ICostEstimateLineDataModel : IDataModel
    {
        Guid Id { get; }

        /// <summary>
        /// Null when the line is not tied to a resource.
        /// </summary>
        Guid? ResourceId { get; }

        int LineNumber { get; }

        string Name { get; }
        string Formula { get; }
        string Tags { get; }
        decimal? Quantity { get; }
        decimal? Production { get; }
        decimal? Number { get; }
        bool IsExcluded { get; }
        bool IsBold { get; }
        bool IsUnderlined { get; }
        bool IsItalics { get; }
        string ResourceUnit { get; }
        MatrixItemIdentifier MatrixItemIdentifier { get; }

        Color? Highlight { get; }
    }
}
