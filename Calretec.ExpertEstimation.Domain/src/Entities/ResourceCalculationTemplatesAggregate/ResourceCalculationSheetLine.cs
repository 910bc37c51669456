/*
 * Represents one line of a resource calculation sheet: a line number, a description, an optional
 * fixed value and formula text. The constructors build an empty instance, a line with only a
 * number, a full line including the entity id, and a full line without an id.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate
{
    [ProtoContract(Surrogate = typeof(ResourceCalculationSheetLineSurrogate))]
    public class ResourceCalculationSheetLine : Entity, IResourceCalculationSheetLine
    {
        public ResourceCalculationSheetLine()
        {
        }

        /// <summary>
        /// Description, value and formula stay null.
        /// </summary>
        public ResourceCalculationSheetLine(int lineNumber)
        {
            LineNumber = lineNumber;
        }

        [JsonConstructor]
        public ResourceCalculationSheetLine(
            Guid id,
            int lineNumber,
            string description,
            decimal? value,
            string formula
        )
        {
            // Sets the inherited entity id from the argument, so a line rebuilt through this
            // constructor keeps its identity.
            Id = id;
            LineNumber = lineNumber;
            Description = description;
            Value = value;
            Formula = formula;
        }

        public ResourceCalculationSheetLine(
            int lineNumber,
            string description,
            decimal? value,
            string formula)
            : this(lineNumber)
        {
            Description = description;
            Value = value;
            Formula = formula;
        }

        public int LineNumber { get; protected set; }

        public string Description { get; protected set; }

        /// <summary>
        /// Unlike the other properties, the formula can also be set by any code in the same
        /// assembly.
        /// </summary>
        public string Formula { get; protected internal set; }

        /// <summary>
        /// Null means the line has no fixed value of its own.
        /// </summary>
        public decimal? Value { get; protected set; }
    }
}
