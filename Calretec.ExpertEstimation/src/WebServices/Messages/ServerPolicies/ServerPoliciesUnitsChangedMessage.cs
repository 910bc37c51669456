using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.ServerPolicies;

namespace Calretec.ExpertEstimation.WebServices.Messages.ServerPolicies
{
    /// <summary>
    /// Message to trigger when the Client needs to know the units that constitute server policies.
    /// Ostensibly, this message should happen once upon successfully connecting to the Server.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class ServerPoliciesUnitsChangedMessage : Message
    {
        /// <summary>
        /// This message is filled through its setters; it has no other constructor.
        /// </summary>
        public ServerPoliciesUnitsChangedMessage() { }

        /// <summary>
        /// Tags 2 to 8 are the enforcement flags, one per area; tag 1 is the unit list, declared
        /// last.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public bool EnforceDirectScheduleServerUnitPolicies { get; set; }
        
        [DataMember]
        [ProtoMember(3)]
        public bool EnforceOverheadScheduleServerUnitPolicies { get; set; }
        
        [DataMember]
        [ProtoMember(4)]
        public bool EnforceBaseResourceServerUnitPolicies { get; set; }
        
        [DataMember]
        [ProtoMember(5)]
        public bool EnforceGroupResourceServerUnitPolicies { get; set; }
        
        [DataMember]
        [ProtoMember(6)]
        public bool EnforceMatricesServerUnitPolicies { get; set; }
        
        [DataMember]
        [ProtoMember(7)]
        public bool EnforceCodesServerUnitPolicies { get; set; }
        
        [DataMember]
        [ProtoMember(8)]
        public bool EnforceTakeOffServerUnitPolicies { get; set; }
        
        /// <summary>
        /// Contains the currently configured units that constitute server policies.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<ServerPoliciesUnitDto> PolicyUnits { get; set; } = new();
    }
}
