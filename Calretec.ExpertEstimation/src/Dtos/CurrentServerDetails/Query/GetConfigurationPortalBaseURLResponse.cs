/*
 * Returns a host URL that is fixed when the response is constructed, plus the usual error and info
 * message lists at fields 1000 and 1001.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CurrentServerDetails.Query
{
    [DataContract]
    [ProtoContract]
    public class GetConfigurationPortalBaseURLResponse : ResponseBase
    {
        /// <summary>
        /// protobuf-net can create an instance through this private constructor and then assign
        /// HostNameUrl itself.
        /// </summary>
        private GetConfigurationPortalBaseURLResponse() { /* Intentionally empty private constructor for the serializer */ }

        public GetConfigurationPortalBaseURLResponse(string hostNameUrl) => HostNameUrl = hostNameUrl;

        /// <summary>
        /// The private setter keeps HostNameUrl read-only for callers outside the class, while the
        /// serializers can still assign it during deserialization.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string HostNameUrl { get; private set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
