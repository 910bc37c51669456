/*
 * Converts a calculation sheet line (its number, description, optional value and formula text) to
 * and from a protobuf-tagged surrogate. Both directions copy the five fields in constructor order
 * and turn null into null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ResourceCalculationSheetLineSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public int LineNumber { get; }
        [ProtoMember(3)]
        public string Description { get; }
        /// <summary>
        /// Nullable, so a line without a value stays distinct from one whose value is zero.
        /// </summary>
        [ProtoMember(4)]
        public decimal? Value { get; }
        /// <summary>
        /// The formula is carried as text and is not evaluated here.
        /// </summary>
        [ProtoMember(5)]
        public string Formula { get; }

        public ResourceCalculationSheetLineSurrogate()
        {

        }

        /// <summary>
        /// Parameter order must match both operators; description and formula are both strings, so
        /// swapping them would still compile.
        /// </summary>
        public ResourceCalculationSheetLineSurrogate(Guid id, int lineNumber, string description, decimal? value, string formula)
        {
            Id = id;
            LineNumber = lineNumber;
            Description = description;
            Value = value;
            Formula = formula;
        }
        
        public static implicit operator ResourceCalculationSheetLineSurrogate(ResourceCalculationSheetLine value)
        {
            return value == null
                ? null
                : new ResourceCalculationSheetLineSurrogate(value.Id, value.LineNumber, value.Description, 
                    value.Value, value.Formula);
        }
        
        /// <summary>
        /// Builds a new ResourceCalculationSheetLine on each call.
        /// </summary>
        public static implicit operator ResourceCalculationSheetLine(ResourceCalculationSheetLineSurrogate value)
        {
            return value == null
                ? null
                : new ResourceCalculationSheetLine(value.Id, value.LineNumber, value.Description, value.Value, value.Formula);
        }
    }
}
