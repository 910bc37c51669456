/*
 * Records an item's id together with the old and new values of its line number, parent, formula
 * and effective parent, so a move can be described in both directions.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class RevertMoveItemDetailsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int OldLineNumber { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public int NewLineNumber { get; set; }
        
        /// <summary>
        /// Parent ids that are never set arrive as Guid.Empty, and formulas that are never set
        /// arrive as null.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public Guid OldParentId { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public Guid NewParentId { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public string OldFormula { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public string NewFormula { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public Guid OldEffectiveParentId { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public Guid NewEffectiveParentId { get; set; }
    }
}
