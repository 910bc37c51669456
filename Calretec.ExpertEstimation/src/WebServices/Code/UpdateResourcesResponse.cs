/*
 * Returns the outcome of a resources update only as messages. The class overrides the two message
 * lists of Shared.ResponseBase so that they serialize, and it defines no other members.
 */
using System.Collections.Generic;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// The error and info lists use protobuf tags 1000 and 1001 and begin empty. A payload added
    /// later would need a different, lower tag, as the sibling responses use for theirs.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateResourcesResponse : Shared.ResponseBase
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
