/*
 * Extends ActivityDto with the scenario and parent the activity belongs under. These extra members
 * carry only DataMember, so they take part in DataContract serialization but not in protobuf-net
 * output.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Activities
{
    [DataContract]
    public class ReinsertActivityDto : ActivityDto
    {
        public ReinsertActivityDto() { }

        /// <summary>
        /// parentActivityNumber is optional and stays null when the caller omits it.
        /// </summary>
        public ReinsertActivityDto(ICashFlowScenario scenario, IActivity activity, Guid parentId, int? parentActivityNumber = null) : base(activity)
        {
            ScenarioId = scenario.Id;
            ParentId = parentId;
            ParentActivityNumber = parentActivityNumber;
        }

        [DataMember]
        public Guid ScenarioId { get; set; }

        [DataMember]
        public Guid ParentId { get; set; }

        [DataMember]
        public int? ParentActivityNumber { get; set; }
    }
}
