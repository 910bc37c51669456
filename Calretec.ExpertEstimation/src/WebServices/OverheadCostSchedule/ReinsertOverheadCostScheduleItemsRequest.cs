using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// Represents a request to create <see cref="CONTRACT.OverheadCostScheduleItem"/>s.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ReinsertOverheadCostScheduleItemsRequest : IRequest, IReinsertCostScheduleItemsRequest<OverheadCostScheduleItemReInsertModel>
    {
        #region Properties 
        /// <summary>
        /// The requests to create new <see cref="CONTRACT.OverheadCostScheduleItem"/>.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<OverheadCostScheduleItemReInsertModel> ReinsertRequests { get; set; } =
            new List<OverheadCostScheduleItemReInsertModel>();

        /// <summary>
        /// An associated undoable operation id. 
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid? UndoableOperationId { get; set; }

        /// <summary>
        /// An associated formula values to be set during reinsert.
        /// </summary>
        [DataMember]
        [ProtoMember(3, OverwriteList =true)]
        public List<FormulaReinsertModel> FormulaReinsertModels { get; set; } =
            new List<FormulaReinsertModel>();

        #endregion // Properties
    }
}
