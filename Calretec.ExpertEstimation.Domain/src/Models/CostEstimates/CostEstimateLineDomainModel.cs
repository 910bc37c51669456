/*
 * Represents one entered line of a cost estimate: its number, description and formula, the entered
 * quantity, production and number, an optional resource and matrix item, the exclusion and prorata
 * flags, and display formatting such as highlight colour, bold, italics, underline and tags.
 * Everything is fixed at construction except the formula and the resource. These two change
 * through SetFormula and SetResource, and each of those methods returns whether the value actually
 * changed.
 */
using System;
using System.Windows.Media;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Models.Common;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Interfaces.CostEstimate;

namespace Calretec.ExpertEstimation.Domain.Models.CostEstimates
{
    public class CostEstimateLineDomainModel : Calretec.ExpertEstimation.Interfaces.CostEstimates.ICostEstimateLineDomainModel
    {
        public CostEstimateLineDomainModel(Guid id, int lineNumber, string description, string formula,
            decimal? enteredQuantity, decimal? enteredProduction, decimal? enteredNumber, Guid? resourceId,
            bool isExcluded, bool isEligibleForProrata, MatrixItemIdentifier matrixItemIdentifier,
            Color? highlight, bool isBold, bool isItalics, bool isUnderlined, string tags)
        {
            Id = id;
            LineNumber = lineNumber;
            Description = description;
            Formula = formula;
            EnteredQuantity = enteredQuantity;
            EnteredProduction = enteredProduction;
            EnteredNumber = enteredNumber;
            ResourceId = resourceId;
            IsExcluded = isExcluded;
            IsEligibleForProrata = isEligibleForProrata;
            MatrixItemIdentifier = matrixItemIdentifier;
            Highlight = highlight;
            IsBold = isBold;
            IsItalics = isItalics;
            IsUnderlined = isUnderlined;
            Tags = tags;
        }

        public Guid Id { get; }

        public int LineNumber { get; }

        public string Description { get; }

        public string Formula { get; private set; }

        public decimal? EnteredQuantity { get; }

        public decimal? EnteredProduction { get; }

        public decimal? EnteredNumber { get; }

        public Guid? ResourceId { get; private set; }

        public bool IsExcluded { get; }

        public bool IsEligibleForProrata { get; }

        public MatrixItemIdentifier MatrixItemIdentifier { get; }

        public Color? Highlight { get; }

        public bool IsBold { get; }

        public bool IsItalics { get; }

        public bool IsUnderlined { get; }

        public string Tags { get; }

        public bool SetFormula(string formula)
        {
            // Blank or whitespace-only input is stored as null, so setting "" or "  " on a line
            // that has no formula counts as no change.
            if (string.IsNullOrWhiteSpace(formula))
                formula = null;

            // Returns false without assigning when the normalised value equals the current one;
            // string == is an ordinal, case-sensitive comparison, so "A1" and "a1" count as
            // different.
            if (Formula == formula)
                return false;

            Formula = formula;

            return true;
        }

        public bool SetResource(Guid? resourceId)
        {
            // This compares nullable Guids: null against null returns false, while null against a
            // value, or a value against null, counts as a change.
            if (ResourceId == resourceId)
                return false;

            ResourceId = resourceId;

            return true;
        }
    }
}
