/*
 * Conveys the result of an overhead schedule cost estimate line update only through error and info
 * message lists. Both lists override Shared.ResponseBase and carry protobuf and DataContract
 * attributes.
 */
using System.Collections.Generic;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Tags 1000 and 1001 keep the same wire numbers as the sibling responses. Each list is set to
    /// a new empty list on construction, so a reply with no messages holds two empty lists.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateOverheadScheduleCostEstimateLinesResponse : Shared.ResponseBase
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
