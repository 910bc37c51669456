/*
 * Returns the result of a direct schedule cost estimate line update only as error and info
 * messages. There is no payload member. Both lists override Shared.ResponseBase and are marked for
 * protobuf-net and DataContract serialization.
 */
using System.Collections.Generic;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Field numbers 1000 and 1001 must stay fixed so that callers decode the message lists. Each
    /// list is created empty on construction, so a reply with no messages still gives two lists
    /// rather than nulls.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateDirectScheduleCostEstimateLinesResponse : Shared.ResponseBase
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
