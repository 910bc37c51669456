/*
 * Maps server policy configuration to protobuf-net surrogates at three levels. The top level holds
 * the id and versions; the units configuration holds seven enforcement switches and a list of
 * per-unit policies; each unit policy holds a name and seven availability flags. Conversions run
 * top-down, each level handing its nested value to the next level's implicit operator, and every
 * operator returns null for null input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ServerPoliciesConfigurationAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract(SkipConstructor = false)]
    public class ServerPoliciesConfigurationSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public UnitServerPoliciesConfigurationSurrogate UnitPoliciesConfiguration { get; }

        [ProtoMember(3)]
        public int Version { get; }

        [ProtoMember(4)]
        public int SchemaVersion { get; }

        /// <summary>
        /// Starts UnitPoliciesConfiguration as an empty units configuration rather than null, so a
        /// default-constructed surrogate still converts to an entity with an empty policy list.
        /// </summary>
        public ServerPoliciesConfigurationSurrogate()
        {
            UnitPoliciesConfiguration = new UnitServerPoliciesConfigurationSurrogate();
        }

        /// <summary>
        /// schemaVersion falls back to 1 when omitted; the entity operator passes the entity's own
        /// value explicitly.
        /// </summary>
        public ServerPoliciesConfigurationSurrogate(
            Guid id,
            UnitServerPoliciesConfigurationSurrogate unitPoliciesConfiguration,
            int version,
            int schemaVersion = 1)
        {
            Id = id;
            UnitPoliciesConfiguration = unitPoliciesConfiguration;
            Version = version;
            SchemaVersion = schemaVersion;
        }

        /// <summary>
        /// The entity's UnitsConfiguration fills the surrogate's UnitPoliciesConfiguration; the
        /// property names differ between the two types.
        /// </summary>
        public static implicit operator ServerPoliciesConfigurationSurrogate(ServerPoliciesConfiguration value)
        {
            return value == null
                ? null
                : new ServerPoliciesConfigurationSurrogate(
                    value.Id,
                    value.UnitsConfiguration,
                    value.Version,
                    value.SchemaVersion);
        }

        /// <summary>
        /// Only the units configuration and schema version go through the constructor. Id and
        /// Version are assigned by the initializer afterwards and override anything the constructor
        /// set.
        /// </summary>
        public static implicit operator ServerPoliciesConfiguration(ServerPoliciesConfigurationSurrogate value)
        {
            return value == null
                ? null
                : new ServerPoliciesConfiguration(
                    value.UnitPoliciesConfiguration,
                    value.SchemaVersion)
                {
                    Id = value.Id,
                    Version = value.Version
                };
        }
    }

    [ProtoContract(SkipConstructor = false)]
    public class UnitServerPoliciesConfigurationSurrogate
    {
        /// <summary>
        /// Starts with an empty UnitPolicies list, so converting a default-constructed surrogate
        /// through the operator below enumerates an empty list instead of passing null to Select.
        /// </summary>
        public UnitServerPoliciesConfigurationSurrogate()
        {
            UnitPolicies = new List<UnitServerPolicyConfigurationSurrogate>();
        }

        /// <summary>
        /// Parameter order matches ProtoMember tags 1 to 8: the policy list first, then the seven
        /// enforcement flags in the same order as the properties.
        /// </summary>
        public UnitServerPoliciesConfigurationSurrogate(
           List<UnitServerPolicyConfigurationSurrogate> unitPolicies,
           bool enforceDirectScheduleServerUnitPolicies,
           bool enforceOverheadScheduleServerUnitPolicies,
           bool enforceBaseResourceServerUnitPolicies,
           bool enforceGroupResourceServerUnitPolicies,
           bool enforceMatricesServerUnitPolicies,
           bool enforceCodesServerUnitPolicies,
           bool enforceTakeOffServerUnitPolicies)
        {
            UnitPolicies = unitPolicies;
            EnforceDirectScheduleServerUnitPolicies = enforceDirectScheduleServerUnitPolicies;
            EnforceOverheadScheduleServerUnitPolicies = enforceOverheadScheduleServerUnitPolicies;
            EnforceBaseResourceServerUnitPolicies = enforceBaseResourceServerUnitPolicies;
            EnforceGroupResourceServerUnitPolicies = enforceGroupResourceServerUnitPolicies;
            EnforceMatricesServerUnitPolicies = enforceMatricesServerUnitPolicies;
            EnforceCodesServerUnitPolicies = enforceCodesServerUnitPolicies;
            EnforceTakeOffServerUnitPolicies = enforceTakeOffServerUnitPolicies;
        }

        /// <summary>
        /// These properties have public setters, unlike the read-only ones elsewhere in these
        /// surrogates, so code outside the type can replace the list or the flags after
        /// construction.
        /// </summary>
        [ProtoMember(1)]
        public List<UnitServerPolicyConfigurationSurrogate> UnitPolicies { get; set; }

        [ProtoMember(2)]
        public bool EnforceDirectScheduleServerUnitPolicies { get; set; }

        [ProtoMember(3)]
        public bool EnforceOverheadScheduleServerUnitPolicies { get; set; }

        [ProtoMember(4)]
        public bool EnforceBaseResourceServerUnitPolicies { get; set; }

        [ProtoMember(5)]
        public bool EnforceGroupResourceServerUnitPolicies { get; set; }

        [ProtoMember(6)]
        public bool EnforceMatricesServerUnitPolicies { get; set; }

        [ProtoMember(7)]
        public bool EnforceCodesServerUnitPolicies { get; set; }

        [ProtoMember(8)]
        public bool EnforceTakeOffServerUnitPolicies { get; set; }

        /// <summary>
        /// Each unit policy converts through UnitServerPolicyConfigurationSurrogate's operator, and
        /// Select keeps order, so an entity with policies for two units gives a two-item list in
        /// the same order. UnitPolicies must not be null, because Select throws
        /// ArgumentNullException on a null source.
        /// </summary>
        public static implicit operator UnitServerPoliciesConfigurationSurrogate(UnitsServerPoliciesConfiguration value)
        {
            return value == null
                ? null
                : new UnitServerPoliciesConfigurationSurrogate(
                    value.UnitPolicies.Select(u => (UnitServerPolicyConfigurationSurrogate)u).ToList(),
                    value.EnforceDirectScheduleServerUnitPolicies,
                    value.EnforceOverheadScheduleServerUnitPolicies,
                    value.EnforceBaseResourceServerUnitPolicies,
                    value.EnforceGroupResourceServerUnitPolicies,
                    value.EnforceMatricesServerUnitPolicies,
                    value.EnforceCodesServerUnitPolicies,
                    value.EnforceTakeOffServerUnitPolicies);

        }

        /// <summary>
        /// Builds a new list of entity policies rather than reusing the surrogate's list. The seven
        /// flags follow the constructor's order; swapping two of them would still compile, since
        /// every flag is a bool, but would silently exchange their meanings.
        /// </summary>
        public static implicit operator UnitsServerPoliciesConfiguration(UnitServerPoliciesConfigurationSurrogate value)
        {
            return value == null
                ? null
                : new UnitsServerPoliciesConfiguration(
                    value.UnitPolicies.Select(u => (UnitServerPolicyConfiguration)u).ToList(),
                    value.EnforceDirectScheduleServerUnitPolicies,
                    value.EnforceOverheadScheduleServerUnitPolicies,
                    value.EnforceBaseResourceServerUnitPolicies,
                    value.EnforceGroupResourceServerUnitPolicies,
                    value.EnforceMatricesServerUnitPolicies,
                    value.EnforceCodesServerUnitPolicies,
                    value.EnforceTakeOffServerUnitPolicies);

        }
    }

    [ProtoContract(SkipConstructor = false)]
    public class UnitServerPolicyConfigurationSurrogate
    {
        public UnitServerPolicyConfigurationSurrogate()
        {
        }

        /// <summary>
        /// Each bool parameter sets the property of the same name, and tags 1 to 8 follow this same
        /// order.
        /// </summary>
        public UnitServerPolicyConfigurationSurrogate(
            string unitName,
            bool availableToDirectCost,
            bool availableToOverheadCost,
            bool availableToBaseResources,
            bool availableToGroupResources,
            bool availableToMatrices,
            bool availableToCodes,
            bool availableToTakeOff)
        {
            UnitName = unitName;
            AvailableToDirectCost = availableToDirectCost;
            AvailableToOverheadCost = availableToOverheadCost;
            AvailableToBaseResources = availableToBaseResources;
            AvailableToGroupResources = availableToGroupResources;
            AvailableToMatrices = availableToMatrices;
            AvailableToCodes = availableToCodes;
            AvailableToTakeOff = availableToTakeOff;
        }

        [ProtoMember(1)]
        public string UnitName { get; set; }

        [ProtoMember(2)]
        public bool AvailableToDirectCost { get; set; }

        [ProtoMember(3)]
        public bool AvailableToOverheadCost { get; set; }

        [ProtoMember(4)]
        public bool AvailableToBaseResources { get; set; }

        [ProtoMember(5)]
        public bool AvailableToGroupResources { get; set; }

        [ProtoMember(6)]
        public bool AvailableToMatrices { get; set; }

        [ProtoMember(7)]
        public bool AvailableToCodes { get; set; }

        [ProtoMember(8)]
        public bool AvailableToTakeOff { get; set; }

        /// <summary>
        /// Copies the name and the seven flags one for one. Because every flag is a bool, the
        /// argument order here and in the reverse operator is all that keeps each flag attached to
        /// its meaning.
        /// </summary>
        public static implicit operator UnitServerPolicyConfigurationSurrogate(UnitServerPolicyConfiguration value)
        {
            return value == null
                ? null
                : new UnitServerPolicyConfigurationSurrogate(
                    value.UnitName,
                    value.AvailableToDirectCost,
                    value.AvailableToOverheadCost,
                    value.AvailableToBaseResources,
                    value.AvailableToGroupResources,
                    value.AvailableToMatrices,
                    value.AvailableToCodes,
                    value.AvailableToTakeOff);

        }

        /// <summary>
        /// Returns a new entity on every call, so later changes to it do not reach the surrogate.
        /// </summary>
        public static implicit operator UnitServerPolicyConfiguration(UnitServerPolicyConfigurationSurrogate value)
        {
            return value == null
                ? null
                : new UnitServerPolicyConfiguration(
                    value.UnitName,
                    value.AvailableToDirectCost,
                    value.AvailableToOverheadCost,
                    value.AvailableToBaseResources,
                    value.AvailableToGroupResources,
                    value.AvailableToMatrices,
                    value.AvailableToCodes,
                    value.AvailableToTakeOff);

        }
    }
}
