using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents a request to add overhead cost schedule item allocations.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class AddOverheadCostScheduleItemAllocationsRequest : IRequest
    {
        /// <summary>
        /// Gets or sets the allocations data being added.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public AddOverheadCostScheduleAllocationsDto Allocations { get; set; }
    }
}
