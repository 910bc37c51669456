using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating the user column values of a <see cref="CONTRACT.OverheadCostScheduleItem"/>.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateOverheadCostScheduleUserColumnValuesRequest : IRequest
    {
        #region Properties

        /// <summary>
        /// The requests to update the user column values.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemUserColumnValueRequestDto> Requests { get; set; } = new List<UpdateOverheadCostScheduleItemUserColumnValueRequestDto>();

        #endregion
    }
}
