/*
 * Adds a decimal quantity under tag 1 to UpdateCodeRequest, where it is registered as ProtoInclude
 * 10004.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateCodeQuantityRequestDto : UpdateCodeRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public decimal Quantity { get; set; }
    }
}
