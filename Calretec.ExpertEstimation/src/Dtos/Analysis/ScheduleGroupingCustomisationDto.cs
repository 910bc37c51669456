/*
 * Holds grouping customisations for the direct and overhead schedules. Each is a dictionary from
 * an integer key to the customisation for that key, and both start empty.
 */
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Dtos.Analysis
{
	[ProtoContract]
	[DataContract]
	public class ScheduleGroupingCustomisationDto
	{
        [ProtoMember(1)]
        [DataMember]
        public Dictionary<int, GroupingCustomisationDto> Direct { get; set; } = new Dictionary<int, GroupingCustomisationDto>();

        [ProtoMember(2)]
        [DataMember]
        public Dictionary<int, GroupingCustomisationDto> Overhead { get; set; } = new Dictionary<int, GroupingCustomisationDto>();
    }
}
