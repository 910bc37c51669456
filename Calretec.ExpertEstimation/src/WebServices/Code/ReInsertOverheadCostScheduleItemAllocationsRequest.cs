using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents a request to re-insert overhead cost schedule item allocations that were previously removed.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ReInsertOverheadCostScheduleItemAllocationsRequest : IRequest
    {
        /// <summary>
        /// Gets or sets the allocations data being re-inserted.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<AddOverheadCostScheduleAllocationsDto> AllocationsToReinsert { get; set; } = new List<AddOverheadCostScheduleAllocationsDto>();
    }
}
