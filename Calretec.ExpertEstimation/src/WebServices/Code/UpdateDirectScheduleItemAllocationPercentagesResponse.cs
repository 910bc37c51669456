using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Response to a request to update the allocation percentage for a direct cost schedule item.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateDirectScheduleItemAllocationPercentagesResponse : ResponseBase
    {
        /// <summary>
        /// Gets or sets a list of the allocation percentages that were updated.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public UpdateDirectScheduleAllocationPercentagesDto UpdatePercentagesResult { get; set; }

        /// <inheritdoc cref="ResponseBase.ErrorMessages"/>
        [ProtoMember(1000)]
        [DataMember]
        public override List<Calretec.ExpertEstimation.Dtos.ResponseMessage> ErrorMessages { get; set; } = new List<Calretec.ExpertEstimation.Dtos.ResponseMessage>();

        /// <inheritdoc cref="ResponseBase.InfoMessages"/>
        [ProtoMember(1001)]
        [DataMember]
        public override List<Calretec.ExpertEstimation.Dtos.ResponseMessage> InfoMessages { get; set; } = new List<Calretec.ExpertEstimation.Dtos.ResponseMessage>();
    }
}
