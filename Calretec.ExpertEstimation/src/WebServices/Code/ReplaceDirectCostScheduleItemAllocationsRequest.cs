using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents a request to bulk replace direct cost schedule allocations.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ReplaceDirectCostScheduleItemAllocationsRequest : IRequest
    {
        /// <summary>
        /// Gets or sets the set of direct cost allocations to replace.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ReplaceDirectCostScheduleAllocationsDto Requests { get; set; }
    }
}
