/*
 * Carries a PremarginAdjustment through protobuf-net serialization as a line number, a comment and
 * five optional amounts. There is one amount each for labour, material, plant, subcontract and
 * other. The two implicit operators copy all seven values field for field, in the same order in
 * both directions, and convert null to null.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class PremarginAdjustmentSurrogate
    {
        [ProtoMember(1)]
        public int LineNumber { get; }
      
        [ProtoMember(2)]
        public string Comment { get; }
        
        /// <summary>
        /// The five cost amounts are nullable, so an empty category survives a round trip as null
        /// instead of becoming zero.
        /// </summary>
        [ProtoMember(3)]
        public decimal? Labour { get; }

        [ProtoMember(4)]
        public decimal? Material { get; }

        [ProtoMember(5)]
        public decimal? Plant { get; }

        [ProtoMember(6)]
        public decimal? Subcontract { get; }

        [ProtoMember(7)]
        public decimal? Other { get; }

        public PremarginAdjustmentSurrogate()
        {            
        }

        /// <summary>
        /// Parameter order matches ProtoMember numbers 1 to 7, and both operators pass arguments by
        /// position. Swapping two decimal? parameters would still compile but would exchange the
        /// two amounts.
        /// </summary>
        public PremarginAdjustmentSurrogate(
            int lineNumber,
            string comment,
            decimal? labour, 
            decimal? material, 
            decimal? plant, 
            decimal? subcontract,
            decimal? other)
        {
            LineNumber = lineNumber;
            Comment = comment;
            Labour = labour; 
            Material = material; 
            Plant = plant; 
            Subcontract = subcontract;
            Other = other;
        }

        public static implicit operator PremarginAdjustmentSurrogate(PremarginAdjustment value)
        {
            return value != null
                ? new PremarginAdjustmentSurrogate(value.LineNumber, value.Comment,
                    value.Labour, value.Material, value.Plant, value.Subcontract, value.Other)
                : null;
        }
        public static implicit operator PremarginAdjustment(PremarginAdjustmentSurrogate value)
        {
            return value != null
                ? new PremarginAdjustment(value.LineNumber, value.Comment, 
                    value.Labour, value.Material, value.Plant, 
                    value.Subcontract, value.Other)
                : null;
        }
    }
}
