/*
 * Carries one pre-margin adjustment line: a line number, a comment, and an optional amount for
 * each of five cost categories (labour, material, plant, subcontract, other). It has the same
 * shape as PostMarginAdjustment but splits the amount by category. Every property is public,
 * read-write and marked as a data member, and protobuf serialization goes through a surrogate.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate
{
    [DataContract]
    [ProtoContract(Surrogate = typeof(PremarginAdjustmentSurrogate))]
    public class PremarginAdjustment : IPremarginAdjustment, IGetPersisted
    {
        public PremarginAdjustment()
        {}

        /// <summary>
        /// Assigns each argument directly with no validation, so a blank comment or all-null
        /// amounts are kept as given.
        /// </summary>
        [JsonConstructor]
        public PremarginAdjustment(int lineNumber, string comment, decimal? labour, decimal? material, decimal? plant, decimal? subcontract,
            decimal? other)
        {
            this.LineNumber = lineNumber;
            this.Comment = comment;
            this.Labour = labour;
            this.Material = material;
            this.Plant = plant;
            this.Subcontract = subcontract;
            this.Other = other;
        }

        [DataMember]
        public int LineNumber
        {
            get;
            set;
        }

        [DataMember]
        public string Comment
        {
            get;
            set;
        }

        /// <summary>
        /// Each category amount is nullable on its own, and null stays distinct from zero.
        /// </summary>
        [DataMember]
        public decimal? Labour
        {
            get;
            set;
        }

        [DataMember]
        public decimal? Material
        {
            get;
            set;
        }

        [DataMember]
        public decimal? Plant
        {
            get;
            set;
        }

        [DataMember]
        public decimal? Subcontract
        {
            get;
            set;
        }

        [DataMember]
        public decimal? Other
        {
            get;
            set;
        }
    }
}
