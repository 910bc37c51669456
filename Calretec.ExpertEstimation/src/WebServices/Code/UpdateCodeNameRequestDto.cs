/*
 * Adds a name string under tag 1 to UpdateCodeRequest, where it is registered as ProtoInclude
 * 10002.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateCodeNameRequestDto : UpdateCodeRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public string Name { get; set; }
    }
}
