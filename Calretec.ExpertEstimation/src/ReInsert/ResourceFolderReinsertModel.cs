/*
 * Serializable folder record with an id, a parent id and four nullable margin percentages. It
 * implements IResourceFolder and IGetPersisted and is written under protobuf tags 1 to 7. A null
 * percentage means no value is carried, which differs from zero.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ReInsert
{
    [Serializable]
    [DataContract]
    [ProtoBuf.ProtoContract]
    public class ResourceFolderReInsertModel : IResourceFolder, IGetPersisted
    {
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public string Name { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public Guid ParentId { get; set; }

        /// <summary>
        /// The four margin percentages are nullable decimals, so each can be absent on its own.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(4)]
        public decimal? DirectMarginPercentage { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(5)]
        public decimal? OverheadMarginPercentage { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(6)]
        public decimal? DirectEscalationMarginPercentage { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(7)]
        public decimal? OverheadEscalationMarginPercentage { get; set; }
    }
}
