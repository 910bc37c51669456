/*
 * Adds a unit string under tag 1 to UpdateCodeRequest, where it is registered as ProtoInclude
 * 10003.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateCodeUnitRequestDto : UpdateCodeRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public string Unit { get; set; }
    }
}
