using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Response to a request to add a direct cost schedule item allocations.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class AddDirectCostScheduleItemAllocationsResponse : ResponseBase
    {
        /// <summary>
        /// Gets or sets data containing the required information to remove the added allocation (i.e. for undo purposes). 
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public RemoveDirectScheduleAllocationsDto RemoveAllocationsForUndo { get; set; }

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
