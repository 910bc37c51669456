/*
 * Maps a single PenaltyRateClassification to and from a protobuf-net surrogate that holds its id,
 * name, description and factor. Both implicit operators copy these values directly, and null
 * converts to null in both directions.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class PenaltyRateClassificationSurrogate
    {
        [ProtoMember(1)] public Guid Id { get; }

        [ProtoMember(2)] public string Name { get; }

        [ProtoMember(3)] public string Description { get; }

        [ProtoMember(4)] public decimal Factor { get; }

        /// <summary>
        /// Leaves every property at its default: Id is Guid.Empty, Name and Description are null,
        /// and Factor is zero.
        /// </summary>
        public PenaltyRateClassificationSurrogate()
        {
        }

        public PenaltyRateClassificationSurrogate(Guid id,
            string name,
            string description,
            decimal factor)
        {
            Id = id;
            Name = name;
            Description = description;
            Factor = factor;
        }

        public static implicit operator PenaltyRateClassificationSurrogate(
            PenaltyRateClassification value)
        {
            return value != null
                ? new PenaltyRateClassificationSurrogate(value.Id,
                    value.Name,
                    value.Description,
                    value.Factor)
                : null;
        }
        
        public static implicit operator PenaltyRateClassification(
            PenaltyRateClassificationSurrogate value)
        {
            // The constructor takes only name, description and factor, so the stored Id is applied
            // through the initializer; without it, the rebuilt classification would not carry the
            // serialized Id.
            return value != null
                ? new PenaltyRateClassification(value.Name, value.Description, value.Factor)
                {
                    Id = value.Id
                }
                : null;
        }
    }
}
