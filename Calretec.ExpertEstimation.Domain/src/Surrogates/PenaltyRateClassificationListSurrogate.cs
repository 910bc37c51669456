/*
 * Converts a PenaltyRateClassificationList to and from a protobuf-net surrogate that holds the
 * lock id and a list of item surrogates. Each direction maps the items one by one through
 * PenaltyRateClassificationSurrogate's implicit operators, and null converts to null.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class PenaltyRateClassificationListSurrogate
    {
        [ProtoMember(1)] public Guid LockId { get; }

        [ProtoMember(2)] public List<PenaltyRateClassificationSurrogate> Items { get; }

        /// <summary>
        /// Items starts as an empty list, so a surrogate built without arguments still has a list
        /// for the domain conversion's Select to enumerate.
        /// </summary>
        public PenaltyRateClassificationListSurrogate()
        {
            Items = new List<PenaltyRateClassificationSurrogate>();
        }
        
        public PenaltyRateClassificationListSurrogate(Guid lockId, 
            List<PenaltyRateClassificationSurrogate> items)
        {
            LockId = lockId;
            Items = items;
        }

        public static implicit operator PenaltyRateClassificationListSurrogate(PenaltyRateClassificationList value)
        {
            // Each item is cast to PenaltyRateClassification first, so that the surrogate operator
            // taking that type can convert it; the LockId is carried across unchanged.
            return value != null
                ? new PenaltyRateClassificationListSurrogate(value.LockId,
                    value.Items.Select(i => (PenaltyRateClassificationSurrogate)(PenaltyRateClassification)i).ToList())
                : null;
        }
        
        public static implicit operator PenaltyRateClassificationList(PenaltyRateClassificationListSurrogate value)
        {
            return value != null
                ? new PenaltyRateClassificationList(value.LockId,
                    value.Items.Select(i => (PenaltyRateClassification)i).ToList())
                : null;
        }
    }
}
