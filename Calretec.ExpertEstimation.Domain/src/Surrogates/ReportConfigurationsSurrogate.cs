/*
 * Converts a set of report configurations, and each configuration in it, between the domain
 * entities and protobuf-tagged surrogates. The outer conversion maps every entry through the
 * nested ReportConfigurationSurrogate operators and carries the set's Id, Version and
 * SchemaVersion alongside. On the way back, the list and schema version go through the
 * ReportConfigurations constructor. Id and Version are assigned afterwards through an object
 * initializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ReportConfigurationsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ReportConfigurationsSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public List<ReportConfigurationSurrogate> ReportConfigurations { get; }
        /// <summary>
        /// This class uses no tag 3; the existing tags must stay as they are so that stored data
        /// keeps decoding into the same properties.
        /// </summary>
        [ProtoMember(4)]
        public int Version { get; }
        [ProtoMember(5)]
        public int SchemaVersion { get; }

        /// <summary>
        /// The empty list lets the reverse conversion's Select run on an instance created this way
        /// without meeting null.
        /// </summary>
        public ReportConfigurationsSurrogate()
        {
            ReportConfigurations = new List<ReportConfigurationSurrogate>();
        }

        public ReportConfigurationsSurrogate(Guid id, List<ReportConfigurationSurrogate> reportConfigurations, int version, int schemaVersion)
        {
            Id = id;
            ReportConfigurations = reportConfigurations;
            Version = version;
            SchemaVersion = schemaVersion;
        }

        /// <summary>
        /// The entity's Configurations is enumerated directly, so it must be non-null for a
        /// non-null entity; it maps to the surrogate's ReportConfigurations.
        /// </summary>
        public static implicit operator ReportConfigurationsSurrogate(ReportConfigurations value)
        {
            return value == null
                ? null
                : new ReportConfigurationsSurrogate(value.Id, value.Configurations.Select(i=> (ReportConfigurationSurrogate)i).ToList(), value.Version, value.SchemaVersion);
        }

        /// <summary>
        /// Id and Version are set by the initializer after the constructor runs, so they replace
        /// any values the constructor assigned to them.
        /// </summary>
        public static implicit operator ReportConfigurations(ReportConfigurationsSurrogate value)
        {
            return value == null
                ? null
                : new ReportConfigurations(value.ReportConfigurations.Select(i=> (Entities.ReportConfigurationsAggregate.ReportConfiguration)i).ToList(), value.SchemaVersion){Id = value.Id, Version = value.Version};
        }
    }
    
    [ProtoContract]
    public class ReportConfigurationSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public string Name { get; }
        [ProtoMember(3)]
        public string ModelType { get; }
        /// <summary>
        /// The model travels as an already serialized string next to its type name; this surrogate
        /// passes it through as text without interpreting it.
        /// </summary>
        [ProtoMember(4)]
        public string SerializedModel { get; }
        [ProtoMember(5)]
        public string ReportViewModelType { get; }

        public ReportConfigurationSurrogate()
        {
            
        }

        public ReportConfigurationSurrogate(Guid id, string name, string modelType, string serializedModel, string reportViewModelType)
        {
            Id = id;
            Name = name;
            ModelType = modelType;
            SerializedModel = serializedModel;
            ReportViewModelType = reportViewModelType;
        }

        /// <summary>
        /// Copies the five fields in constructor order and turns null into null; the outer
        /// conversion's Select calls this for each configuration.
        /// </summary>
        public static implicit operator ReportConfigurationSurrogate(Entities.ReportConfigurationsAggregate.ReportConfiguration value)
        {
            return value == null
                ? null
                : new ReportConfigurationSurrogate(value.Id, value.Name, value.ModelType, value.SerializedModel, value.ReportViewModelType);
        }

        public static implicit operator Entities.ReportConfigurationsAggregate.ReportConfiguration(ReportConfigurationSurrogate value)
        {
            return value == null
                ? null
                : new Entities.ReportConfigurationsAggregate.ReportConfiguration(value.Id, value.Name, value.ModelType, value.SerializedModel, value.ReportViewModelType);
        }
    }
}
