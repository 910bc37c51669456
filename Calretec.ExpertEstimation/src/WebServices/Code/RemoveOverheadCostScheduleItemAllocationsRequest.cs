using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents a request to delete overhead cost schedule item allocations.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RemoveOverheadCostScheduleItemAllocationsRequest : IRequest
    {
        /// <summary>
        /// Gets or sets the allocations data being deleted.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<RemoveOverheadCostScheduleAllocationsDto> AllocationsToRemove { get; set; } = new List<RemoveOverheadCostScheduleAllocationsDto>();    
    }
}
