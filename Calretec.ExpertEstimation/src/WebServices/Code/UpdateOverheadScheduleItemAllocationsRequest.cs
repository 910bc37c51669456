using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents a request to bulk update allocation percentages for multiple cost estimate line overhead schedule allocations.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateOverheadScheduleItemAllocationsRequest : IRequest
    {
        /// <summary>
        /// Gets or sets the set of allocation percentages to update.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public UpdateOverheadCostScheduleAllocatedPercentageDto AllocatedPercentages { get; set; }
   
    }
}
