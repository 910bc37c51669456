/*
 * Describes one cost estimate line for report output, marked for both DataContractSerializer and
 * protobuf-net. It carries the line's identity and position, its formula with the quantity,
 * production, number, resource quantity, rate and total figures, the resource it refers to, the
 * defines the line references, and display formatting flags. CostScheduleItemReportDto and
 * MatrixItemReportDto each hold lists of these lines.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CostEstimateLineReportDto
    {
        /// <summary>
        /// Protobuf tags 1 to 24 identify these members on the wire, so changing or reusing a
        /// number stops data that was written earlier from being read correctly.
        /// </summary>
        [DataMember()]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember()]
        [ProtoMember(2)]
        public int LineNumber { get; set; }

        [DataMember()]
        [ProtoMember(3)]
        public string Name { get; set; }

        [DataMember()]
        [ProtoMember(4)]
        public string Formula { get; set; }

        /// <summary>
        /// All numeric figures are nullable, so a line can leave any of them unset, which is
        /// distinct from a value of zero.
        /// </summary>
        [DataMember()]
        [ProtoMember(5)]
        public decimal? Quantity { get; set; }

        [DataMember()]
        [ProtoMember(6)]
        public decimal? Production { get; set; }

        [DataMember()]
        [ProtoMember(7)]
        public decimal? Number { get; set; }

        [DataMember()]
        [ProtoMember(8)]
        public decimal? ResourceQuantity { get; set; }

        [DataMember()]
        [ProtoMember(9)]
        public decimal? ResourceRate { get; set; }

        [DataMember()]
        [ProtoMember(10)]
        public decimal? Total { get; set; }

        [DataMember()]
        [ProtoMember(11)]
        public string ResourceName { get; set; }

        [DataMember()]
        [ProtoMember(12)]
        public string ResourceUnit { get; set; }

        [DataMember()]
        [ProtoMember(13)]
        public ResourceUsagesForReportsDto ResourceUsage { get; set; }

        /// <summary>
        /// The initializer gives a newly constructed instance an empty dictionary, but
        /// DataContractSerializer does not run initializers, so after that kind of deserialization
        /// the property stays null if the member was absent.
        /// </summary>
        [DataMember()]
        [ProtoMember(14)]
        public Dictionary<string, ReferencedDefineDto> ReferencedDefines { get; set; } = new Dictionary<string, ReferencedDefineDto>();

        [DataMember()]
        [ProtoMember(15)]
        public bool IsExcluded { get; set; }

        [DataMember()]
        [ProtoMember(16)]
        public bool IsSummaryLine { get; set; }

        [DataMember()]
        [ProtoMember(17)]
        public bool IsBold { get; set; }

        [DataMember()]
        [ProtoMember(18)]
        public bool IsItalics { get; set; }

        [DataMember()]
        [ProtoMember(19)]
        public bool IsUnderlined { get; set; }

        [DataMember()]
        [ProtoMember(20)]
        public SerializableColor Highlight { get; set; }

        [DataMember()]
        [ProtoMember(21)]
        public string Tags { get; set; }

        [DataMember()]
        [ProtoMember(22)]
        public MatrixItemIdentifier MatrixIdentifier { get; set; }

        [DataMember()]
        [ProtoMember(23)]
        public string ResourceDescription { get; set; }

        [DataMember()]
        [ProtoMember(24)]
        public string CodeAllocation { get; set; }
    }
}
