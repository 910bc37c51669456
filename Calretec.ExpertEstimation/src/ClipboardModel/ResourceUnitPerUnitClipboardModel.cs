/*
 * One unit conversion entry for a resource: a unit name, a decimal multiplier and a free-text
 * comment.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class ResourceUnitPerUnitClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// Non-nullable and not set by any constructor, so an entry without this value holds 0.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public decimal UnitMultiplier { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Comment { get; set; }
    }
}
