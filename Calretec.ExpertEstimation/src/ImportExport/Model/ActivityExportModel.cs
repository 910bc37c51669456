/*
 * Data contract for one activity, serialized as Activity. CashFlowScenarioExportModel holds these
 * in its Activities array, and each activity nests further activities through Children, forming a
 * tree.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// Exports a <see cref="Activity"/>.
    /// </summary>
    [DataContract(Name = "Activity", Namespace = "http://estimation.example/ExpertEstimation")]
    public class ActivityExportModel
    {
        [DataMember]
        public int? UniqueId { get; set; }

        [DataMember]
        public int ActivityNumber { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime FinishDate { get; set; }

        [DataMember]
        public Dictionary<int, decimal> DirectCostAllocations { get; set; }

        [DataMember]
        public Dictionary<int, decimal> OverheadCostAllocations { get; set; }

        [DataMember]
        public string[] Predecessors { get; set; }

        /// <summary>
        /// Recursive: each child is a full ActivityExportModel, so the serialized form nests as
        /// deep as the tree goes.
        /// </summary>
        [DataMember]
        public ActivityExportModel[] Children { get; set; }

        [DataMember]
        public ActivityType ActivityType { get; set; }

        [DataMember]
        public Guid? CodeId { get; set; }
        
        /// <summary>
        /// Keyed by date; a date may be present with a null quantity.
        /// </summary>
        [DataMember]
        public Dictionary<DateTime, decimal?> Quantities { get; set; }
    }
}
