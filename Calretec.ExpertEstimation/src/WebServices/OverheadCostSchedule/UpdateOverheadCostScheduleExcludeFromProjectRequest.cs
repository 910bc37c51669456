using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a the exclude from project property of a <see cref="CONTRACT.CostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleExcludeFromProjectRequest : IRequest
    {
        #region Fields 
        // The requests to update the exclude from project settings.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto> UpdateExcludeFromProjectRequests { get; set; } =
            new List<UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto>();
        #endregion // Fields 
    }
}
