/*
 * Describes the server's unit policies: a list of units, each flagged with the areas it may be
 * used in, and one Enforce switch per area. The seven Available flags on a unit, tags 2 to 8,
 * match the seven Enforce flags on the configuration, tags 2 to 8, in the same order. New areas
 * should keep that pairing, because tags cannot be reused once data has been sent.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ServerPolicies
{
	[ProtoContract]
	[DataContract]
	public class ServerPoliciesUnitDto
	{
		/// <summary>
		/// Identifies the unit; nothing in this type stops two entries from sharing a name.
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public string UnitName { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public bool AvailableToDirectCost { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public bool AvailableToOverheadCost { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public bool AvailableToBaseResources { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public bool AvailableToGroupResources { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public bool AvailableToMatrices { get; set; }

		[ProtoMember(7)]
		[DataMember]
		public bool AvailableToCodes { get; set; }

		[ProtoMember(8)]
		[DataMember]
		public bool AvailableToTakeOff { get; set; }
	}

	[ProtoContract]
	[DataContract]
	public class ServerPoliciesUnitsConfigurationDto
	{
		public ServerPoliciesUnitsConfigurationDto()
		{
			// A new configuration starts with no units rather than a null list.
			// DataContractSerializer skips constructors, so with it Units can still be null when
			// the data omits them.
			Units = new List<ServerPoliciesUnitDto>();
		}
		[ProtoMember(1)]
		[DataMember]
		public List<ServerPoliciesUnitDto> Units { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public bool EnforceDirectScheduleServerUnitPolicies { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public bool EnforceOverheadScheduleServerUnitPolicies { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public bool EnforceBaseResourceServerUnitPolicies { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public bool EnforceGroupResourceServerUnitPolicies { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public bool EnforceMatricesServerUnitPolicies { get; set; }

		[ProtoMember(7)]
		[DataMember]
		public bool EnforceCodesServerUnitPolicies { get; set; }

		[ProtoMember(8)]
		[DataMember]
		public bool EnforceTakeOffServerUnitPolicies { get; set; }
	}
}
