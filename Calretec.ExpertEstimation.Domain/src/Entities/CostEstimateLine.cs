/*
 * Models one cost estimate line: its number, description, entered quantity, production and number,
 * a resource or matrix item link, a formula, an exclusion flag, text formatting and tags. The Set
 * methods return true when they changed the value. They return false when the value is unchanged
 * or the line's rules refuse the change, and throw when a value is out of range. The rules tie the
 * formula, quantity and resource together: a formula blocks quantity edits, and formulas marked
 * exclusive with a resource block or clear the resource. SetTags is the one method that raises a
 * domain fact.
 */
using System;
using System.Windows.Media;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Validation;

namespace Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate
{
    [ProtoBuf.ProtoContract(Surrogate = typeof(Surrogates.CostEstimateLineSurrogate))]
    public class CostEstimateLine : Entity, ICostEstimateLine
    {
        /// <summary>
        /// Backing field for EnteredQuantity, whose setter stores zero as null.
        /// </summary>
        private decimal? _enteredQuantity;
        
        /// <summary>
        /// Sets only the number and does not validate it. This is the one way to create a line
        /// numbered 0 or lower.
        /// </summary>
        public CostEstimateLine(int lineNumber)
        {
            LineNumber = lineNumber;
        }

        /// <summary>
        /// Copies every value except the id. It chains to the constructor without an id, so the
        /// copy has a new identity.
        /// </summary>
        public CostEstimateLine(ICostEstimateLine line)
            : this(line.LineNumber, line.Description, 
                   line.EnteredQuantity, line.EnteredProduction, line.EnteredNumber,
                   line.ResourceId, line.MatrixItemIdentifier, 
                   line.Formula, line.IsExcluded, line.Highlight, line.IsBold,
                   line.IsUnderlined, line.IsItalics, line.Tags)
        {
                    
        }

        /// <summary>
        /// Assigns through property setters and skips the Set method rules. An entered quantity of
        /// 0 becomes null, but a production or number of 0 is kept as 0, and no formula or resource
        /// exclusivity is checked.
        /// </summary>
        public CostEstimateLine(int lineNumber, string description,
                                decimal? enteredQuantity, 
                                decimal? enteredProduction,
                                decimal? enteredNumber,
                                Guid? resourceId,
                                MatrixItemIdentifier matrixItemIdentifier, 
                                string formula, bool isExcluded,
                                Color? highlight, bool isBold, bool isUnderline,
                                bool isItalics, string tags)
            : this(lineNumber)
        {
            Description = description;
            EnteredQuantity = enteredQuantity;
            EnteredProduction = enteredProduction;
            EnteredNumber = enteredNumber;
            ResourceId = resourceId;
            Formula = formula;
            IsExcluded = isExcluded;
            MatrixItemIdentifier = matrixItemIdentifier;
            Highlight = highlight;
            IsBold = isBold;
            IsUnderlined = isUnderline;
            IsItalics = isItalics;
            Tags = tags;
        }

        /// <summary>
        /// Same as the constructor above, but also restores the id.
        /// </summary>
        [JsonConstructor]
        public CostEstimateLine(Guid id, int lineNumber, string description,
                                decimal? enteredQuantity, 
                                decimal? enteredProduction,
                                decimal? enteredNumber,
                                Guid? resourceId,
                                MatrixItemIdentifier matrixItemIdentifier,
                                string formula, bool isExcluded,
                                Color? highlight, bool isBold, bool isUnderline,
                                bool isItalics, string tags)
            :this(lineNumber, description, enteredQuantity, 
            enteredProduction, enteredNumber, 
            resourceId, matrixItemIdentifier, formula, isExcluded, 
            highlight, isBold, isUnderline, isItalics, tags)
        {
            Id = id;
        }

        [JsonProperty("MIID")]
        public MatrixItemIdentifier MatrixItemIdentifier { get; set; }
        [JsonProperty("HC")]
        public Color? Highlight { get; set; }
        [JsonProperty("B")]
        public bool IsBold { get; set; }
        [JsonProperty("UL")]
        public bool IsUnderlined { get; set; } 
        [JsonProperty("I")]
        public bool IsItalics { get; set; }
        /// <summary>
        /// Changed through SetTags so that each change raises a fact.
        /// </summary>
        [JsonProperty("TG")]
        public string Tags { get; protected set; }
        [JsonProperty("D")]
        public string Description { get; protected set; }
        [JsonProperty("LN")]
        public int LineNumber { get; protected set; }
        [JsonProperty("EQ")]
        public decimal? EnteredQuantity 
        { 
            get{ return _enteredQuantity; }
            // Zero and null both mean no quantity. For example, assigning 0m stores null, so
            // HasValue is false and the line is not eligible for prorata.
            set{ _enteredQuantity = value == 0 ? null : value;}
        }
        [JsonProperty("EP")]
        public decimal? EnteredProduction { get; set; }
        [JsonProperty("EN")]
        public decimal? EnteredNumber { get; set; }
        [JsonProperty("RI")]
        public Guid? ResourceId { get; protected set; }
        [JsonProperty("F")]
        public string Formula { get; protected set; }
        [JsonProperty("IE")]
        public bool IsExcluded { get; set; }

        [JsonIgnore]
        public bool IsEligibleForProrata
        {
            // A blank or whitespace formula counts as none. For example, formula null with
            // quantity 5 gives true, and formula "x" with quantity 5 gives false.
            get { return string.IsNullOrWhiteSpace(Formula) && EnteredQuantity.HasValue; }
        }

        public void SetTags(Guid projectId, string tags)
        {
            // object.Equals handles nulls on either side. The fact is raised before the
            // assignment, so it carries the old and new tags. No fact is raised when they are
            // equal.
            if(Equals(Tags, tags)) return;
            DomainFacts.Raise(new CostEstimateTagsUpdated(projectId, Tags, tags));
            Tags = tags;
        }

        public bool SetMatrixItemIdentifier(MatrixItemIdentifier matrixItemIdentifier, IFormulaInfo formulaInfo)
        {
            if (Equals(MatrixItemIdentifier, matrixItemIdentifier)) return false;
            // Only setting a non-null matrix item is refused, and only by the passed formulaInfo,
            // not by the current Formula. Clearing to null is always allowed.
            if (matrixItemIdentifier != null && 
                formulaInfo != null && 
                formulaInfo.MutuallyExclusiveWithResource) return false;
            MatrixItemIdentifier = matrixItemIdentifier;
            return true;
        }

        /// <summary>
        /// Use always in conjunction with set quantity
        /// </summary>
        public bool SetFormula(string formula)
        {
            // Blank input is stored as null, so empty and whitespace both mean no formula. Unlike
            // the IFormulaInfo overload, this does not clear the quantity or the resource.
            if(string.IsNullOrWhiteSpace(formula)) formula = null;
            if (Formula == formula) return false;
            Formula = formula;
            return true;
        }

        /// <summary>
        /// Use always in conjunction with set quantity
        /// </summary>
        /// <returns >true if updated</returns>
        public bool SetFormula(IFormulaInfo formulaInfo)
        {
            // A null info or blank text clears the formula. It returns false when there was no
            // formula to clear.
            if (formulaInfo == null || string.IsNullOrWhiteSpace(formulaInfo.Text))
            {
                if (Formula == null) return false;
                Formula = null;
            }
            else
            {
                if (Formula == formulaInfo.Text) return false;
                Formula = formulaInfo.Text;
                // Clearing the entered quantity matches SetQuantity, which refuses changes while a
                // formula is set.
                EnteredQuantity = null;
                // Formulas marked exclusive with a resource also clear the resource.
                if(formulaInfo.MutuallyExclusiveWithResource)
                    ResourceId = null;
            }
            return true;
        }
        
        public bool SetQuantity(decimal? quantity)
        {
            // The checks run in this order: unchanged, formula present, and no resource or matrix
            // item. Only then is the value validated. A line with a formula, or with neither link,
            // keeps its quantity and returns false.
            if (Equals(EnteredQuantity, quantity)) return false;
            if (Formula != null) return false;
            if (ResourceId == null && MatrixItemIdentifier == null) return false;
            // Null skips validation, so clearing is always accepted. A value the validator rejects
            // throws, with a message naming the line number and the limit.
            if (quantity!=null && !Validator.IsValidNumber(quantity.Value, false))
                throw new ExpertEstimationException(
                    "The quantity for line {0} must be less than {1:n0}".FormatWith(
                        LineNumber, 100000000000000m));
            EnteredQuantity = quantity;
            return true;
        }

        public bool SetProduction(decimal? production)
        {
            // Unlike SetQuantity, this is allowed while a formula is set. It still needs a
            // resource or matrix item.
            if (Equals(EnteredProduction, production)) return false;
            if (ResourceId == null &&
                MatrixItemIdentifier == null) return false;
            if(production != null && !Validator.IsValidNumber(production.Value, false))
                throw new ExpertEstimationException(
                    "The production for line {0} must be less than {1:n0}".FormatWith(
                        LineNumber, 100000000000000m));
            // Zero is stored as null, the same rule EnteredQuantity's setter applies.
            EnteredProduction = production == 0 ? null : production;
            return true;
        }

        public bool SetNumber(decimal? number)
        {
            // Same rules as SetProduction: allowed with a formula, needs a resource or matrix
            // item, and zero is stored as null.
            if (Equals(EnteredNumber, number)) return false;
            if (ResourceId == null &&
                MatrixItemIdentifier == null) return false;
            if(number != null && !Validator.IsValidNumber(number.Value, false))
                throw new ExpertEstimationException(
                    "The number for line {0} must be less than {1:n0}".FormatWith(
                        LineNumber, 100000000000000m));
            EnteredNumber = number == 0 ? null : number;
            return true;
        }

        public bool SetResource(Guid? resourceId, IFormulaInfo formulaInfo = null)
        {
            // Refused only when a formula is set and the passed info marks it exclusive with a
            // resource. With the default null formulaInfo, the change always goes through,
            // including setting a resource alongside a formula.
            if (ResourceId == resourceId) return false;
            if (Formula != null && 
                formulaInfo != null && 
                formulaInfo.MutuallyExclusiveWithResource) return false;
            ResourceId = resourceId;
            return true;
        }

        public bool SetLineNumber(int lineNumber)
        {
            if (LineNumber == lineNumber) return false;
            if (lineNumber < 1) throw new ArgumentException("lineNumber must be larger than 0", "lineNumber");
            if (LineNumber == 0) throw new InvalidOperationException("The line number of line 0 cannot be changed");
            LineNumber = lineNumber;
            return true;
        }

        public bool SetDescription(string description)
        {
            // Ordinal equality, so null and an empty string count as different descriptions.
            if (Description == description) return false;
            Description = description;
            return true;
        }
    }
}
