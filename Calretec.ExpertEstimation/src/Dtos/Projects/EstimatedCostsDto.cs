/*
 * Groups a project's estimated-cost results into one serializable message. It holds a project cost
 * object, a provisional-sum total with its items, base-resource results, direct and overhead
 * resource usage, and resource folders.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Dtos.ProjectSummary;
using Calretec.ExpertEstimation.Dtos.Resources;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [DataContract]
    [ProtoContract]
    public class EstimatedCostsDto
    {
        [DataMember]
        [ProtoMember(1)]
        public ProjectEstimatedCostsDto ProjectEstimatedCosts { get; set; }

        /// <summary>
        /// Stored as given; nothing here checks it against the sum of ProvisionalSumItems.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public decimal ProvisionalSumsTotal { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the initializer's empty list rather than append
        /// to it, and the other list members here work the same way.
        /// </summary>
        [DataMember]
        [ProtoMember(3, OverwriteList = true)]
        public List<ProvisionalSumItemDto> ProvisionalSumItems { get; set; } = new List<ProvisionalSumItemDto>();

        [DataMember]
        [ProtoMember(4, OverwriteList = true)]
        public List<BaseResourceResultDto> BaseResourceCalculationResults { get; set; } = new List<BaseResourceResultDto>();

        [DataMember]
        [ProtoMember(5)]
        public ResourceUsage DirectResourceUsage { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public ResourceUsage OverheadResourceUsage { get; set; }

        [DataMember]
        [ProtoMember(7, OverwriteList = true)]
        public List<FolderDto> ResourceFolders { get; set; } = new List<FolderDto>();
    }
}
