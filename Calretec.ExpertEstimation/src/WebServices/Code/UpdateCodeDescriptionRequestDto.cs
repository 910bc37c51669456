/*
 * Adds a description string under tag 1 to the UpdateCodeRequest base, which reaches this subtype
 * through ProtoInclude 10001.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateCodeDescriptionRequestDto : UpdateCodeRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public string Description { get; set; }
    }
}
