/*
 * Wraps the exported cost schedule items; the constructor starts Items as an empty collection so
 * export code can add items without a null check.
 */
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "CostSchedule", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CostScheduleExportModel
    {
        public CostScheduleExportModel()
        {
            Items = new List<CostScheduleItemExportModel>();
        }

        [DataMember]
        public ICollection<CostScheduleItemExportModel> Items { get; set; }
    }
}
