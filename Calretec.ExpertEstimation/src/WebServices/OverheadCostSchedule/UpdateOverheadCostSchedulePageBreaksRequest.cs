using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating the pagebreak property of a <see cref="CONTRACT.CostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostSchedulePageBreaksRequest : IRequest
    {
        #region Fields 
        // The requests to update the page breaks.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemPageBreakRequestDto> Requests { get; set; } = 
            new List<UpdateOverheadCostScheduleItemPageBreakRequestDto>();
        #endregion // Fields 
    }
}
