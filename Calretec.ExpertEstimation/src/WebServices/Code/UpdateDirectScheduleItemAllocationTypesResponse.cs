using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Response to a request to update the allocation types for direct cost schedule items.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateDirectScheduleItemAllocationTypesResponse : ResponseBase
    {
        /// <summary>
        /// Gets or sets the allocation types that were updated.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public UpdateDirectScheduleAllocationTypesDto UpdateAllocationTypesResult { get; set; }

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
