/*
 * Holds the server-wide policy configuration as an aggregate made of a per-unit policy
 * configuration and a schema version number. The parameterless constructor gives a new instance
 * the fixed KnownId, an empty units configuration and schema version 1. The JSON constructor
 * restores the units configuration and schema version from stored data.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Entities.ServerPoliciesConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(ServerPoliciesConfigurationSurrogate))]
    public class ServerPoliciesConfiguration : Aggregate, ISystemAggregate
    {
        /// <summary>
        /// Fixed identifier that every instance built with the parameterless constructor receives.
        /// Because it is internal, only this assembly can read it.
        /// </summary>
        internal static readonly Guid KnownId = new Guid("4E2B9560-06B2-4115-9F7F-505B44A55BE7");

        public ServerPoliciesConfiguration() 
        {
            Id = KnownId;
            UnitsConfiguration = new UnitsServerPoliciesConfiguration();
            SchemaVersion = 1;
        }

        /// <summary>
        /// Json.NET matches these parameters to JSON properties by name. For C# callers,
        /// schemaVersion is optional and defaults to 1.
        /// </summary>
        [JsonConstructor]
        public ServerPoliciesConfiguration(UnitsServerPoliciesConfiguration unitsConfiguration, int schemaVersion = 1) 
        {
            UnitsConfiguration = unitsConfiguration;
            SchemaVersion = schemaVersion;
        }

        public int SchemaVersion { get; set; }
        public UnitsServerPoliciesConfiguration UnitsConfiguration { get; private set; }
    }
}
