/*
 * Wraps the units policy configuration; the constructor creates an empty one so UnitsConfiguration
 * is not null after new.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ServerPolicies
{
    [ProtoContract]
    [DataContract]
    public class ServerPoliciesConfigurationDto
    {
        public ServerPoliciesConfigurationDto()
        {
            UnitsConfiguration = new ServerPoliciesUnitsConfigurationDto();
        }

        [ProtoMember(1)]
        [DataMember]
        public ServerPoliciesUnitsConfigurationDto UnitsConfiguration { get; set; }
    }
}
