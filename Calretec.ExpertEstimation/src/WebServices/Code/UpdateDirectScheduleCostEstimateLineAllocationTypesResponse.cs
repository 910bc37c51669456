/*
 * Carries only the outcome messages for a direct schedule cost estimate line allocation-type
 * update, with no result data of its own. It overrides the error and info lists of
 * Shared.ResponseBase and gives them wire numbers for both serializers.
 */
using System.Collections.Generic;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// The lists start empty and use protobuf fields 1000 and 1001, like the other responses in
    /// this folder. A payload property added later should take a low number, such as 1, as the
    /// sibling responses do.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateDirectScheduleCostEstimateLineAllocationTypesResponse : Shared.ResponseBase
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
