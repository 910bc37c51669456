/*
 * Adds a lookup value string under tag 1 to UpdateCodeRequest, where it is registered as
 * ProtoInclude 10005.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateCodeLookupValueRequestDto : UpdateCodeRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public string LookupValue { get; set; }
    }
}
