/*
 * Data contract and protobuf message that holds the lines of a take-off as an array of
 * TakeOffLineDto.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOff
{
    /// <summary>
    /// The lines of a take-off.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TakeOffDto
    {
        /// <summary>
        /// Defaults to a shared empty array, so a take-off without lines has zero entries rather
        /// than null.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public TakeOffLineDto[] Lines { get; set; } = Array.Empty<TakeOffLineDto>();
    }
}
