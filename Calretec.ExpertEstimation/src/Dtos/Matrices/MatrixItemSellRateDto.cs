/*
 * Carries the sell rate of one matrix item, identified by matrix id and item name rather than by
 * item id.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    [ProtoContract]
    [DataContract]
    public class MatrixItemSellRateDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string MatrixItemName { get; set; }

        /// <summary>
        /// Nullable, so an item can carry no sell rate.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public decimal? SellRate { get; set; }
    }
}
