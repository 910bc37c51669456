/*
 * Reports a group resource cost estimate allocation update through messages alone. The class adds
 * no fields and only overrides the ErrorMessages and InfoMessages members of Shared.ResponseBase
 * so that they serialize.
 */
using System.Collections.Generic;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Protobuf tags 1000 and 1001 match the message-list tags of the sibling responses. Both lists
    /// begin as new empty lists, so a caller can add messages to them without first creating them.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateGroupResourceCostEstimateAllocationsResponse : Shared.ResponseBase
    {
        /// <inheritdoc cref="Shared.ResponseBase.ErrorMessages"/>
        [ProtoMember(1000)]
        [DataMember]
        public override List<Calretec.ExpertEstimation.Dtos.ResponseMessage> ErrorMessages { get; set; } = new List<Calretec.ExpertEstimation.Dtos.ResponseMessage>();

        /// <inheritdoc cref="Shared.ResponseBase.InfoMessages"/>
        [ProtoMember(1001)]
        [DataMember]
        public override List<Calretec.ExpertEstimation.Dtos.ResponseMessage> InfoMessages { get; set; } = new List<Calretec.ExpertEstimation.Dtos.ResponseMessage>();
    }
}
