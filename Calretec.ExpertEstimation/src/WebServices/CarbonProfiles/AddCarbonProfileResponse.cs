/*
 * Response to adding a carbon profile: the profiles the server created, plus the error and info
 * messages from ResponseBase, readable by both DataContract and protobuf serializers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CarbonProfiles
{
    /// <summary>
    /// The carbon profiles that were added.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class AddCarbonProfileResponse : ResponseBase
    {
        // ReSharper disable once UnusedMember.Local
        private AddCarbonProfileResponse()
        {
        }

        /// <summary>
        /// A null argument becomes an empty array, so Items is never null for callers.
        /// </summary>
        public AddCarbonProfileResponse(CarbonProfileDto[] items)
        {
            Items = items ?? Array.Empty<CarbonProfileDto>();
        }

        /// <summary>
        /// OverwriteList makes protobuf replace the default empty array instead of adding to it.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public CarbonProfileDto[] Items { get; private set; } = Array.Empty<CarbonProfileDto>();

        /// <summary>
        /// Messages use protobuf fields 1000 and 1001, apart from the payload numbers; these must
        /// stay stable.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
