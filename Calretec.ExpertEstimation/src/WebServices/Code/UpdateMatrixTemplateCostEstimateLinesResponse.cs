/*
 * Holds only the error and info messages produced by a matrix template cost estimate line update.
 * It overrides the two Shared.ResponseBase lists so that protobuf-net and DataContractSerializer
 * both include them.
 */
using System.Collections.Generic;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// The message lists are tagged 1000 and 1001 and start empty. Any result property added here
    /// should use a lower tag so that it does not collide with those two numbers.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixTemplateCostEstimateLinesResponse : Shared.ResponseBase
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
