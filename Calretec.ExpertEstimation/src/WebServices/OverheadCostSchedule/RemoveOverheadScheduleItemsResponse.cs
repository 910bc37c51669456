/*
 * Delete response for overhead schedule items. It adds lists of re-insert models and updated
 * formula models to the base delete response, under tags 1 and 2.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoContract]
    public class RemoveOverheadScheduleItemsResponse : DeleteResponse
    {
        /// <summary>
        /// OverwriteList makes protobuf replace the list when deserialising into an existing
        /// instance, instead of appending to the items that list already holds; UpdatedFormulas
        /// below does the same.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<OverheadCostScheduleItemReInsertModel> ReInsertModels { get; set; } = new List<OverheadCostScheduleItemReInsertModel>();

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public List<FormulaReinsertModel> UpdatedFormulas { get; set; } = new List<FormulaReinsertModel>();
    }
}
