using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Response to a request to re-insert direct cost schedule item allocations.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ReInsertDirectCostScheduleItemAllocationsResponse : ResponseBase
    {
        /// <summary>
        /// Gets or sets a list of allocation data required to remove the re-inserted allocations again. 
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<RemoveDirectScheduleAllocationsDto> AllocationReremoval { get; set; } = new List<RemoveDirectScheduleAllocationsDto>();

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
