using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a the formula property of a <see cref="CONTRACT.CostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleFormulaRequest : IRequest
    {
        #region Fields 
        // The requests to update the formula.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemFormulaRequestDto> UpdateFormulaRequests { get; set; } =
            new List<UpdateOverheadCostScheduleItemFormulaRequestDto>();
        #endregion // Fields 
    }
}
