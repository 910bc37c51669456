/*
 * Describes one resource in resource flow output: its id, name, description, folder path, state
 * and unit, its base and calculated rates, its supplier or subcontractor, and its use and value in
 * the project.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ResourceFlow
{
    [ProtoContract]
    [DataContract]
    public class ResourceFlowResourceDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ResourceId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string ResourceName { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string ResourceFolderPath { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public ResourceState State { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// The rates and the project use and value are nullable decimals, so a missing figure stays
        /// distinct from zero.
        /// </summary>
        [ProtoMember(7)]
        [DataMember]
        public decimal? BaseRate { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public decimal? CalculatedRate { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public string SupplierSubcontractor { get; set; }

        [ProtoMember(10)]
        [DataMember]
        public decimal? UseInProject { get; set; }

        [ProtoMember(11)]
        [DataMember]
        public decimal? ValueInProject { get; set; }
    }
}
