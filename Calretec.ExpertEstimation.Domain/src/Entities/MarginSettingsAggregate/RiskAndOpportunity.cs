/*
 * Holds one risk or opportunity line: a line number, a comment, a cost amount for each of five
 * categories, and a likelihood percentage.
 */
using System.Runtime.Serialization;
using Autofac;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate
{
    /// <summary>
    /// DataContract means only members marked DataMember take part in data-contract serialization;
    /// all eight properties are marked.
    /// </summary>
    [DataContract]
    [ProtoContract(Surrogate = typeof(RiskAndOpportunitySurrogate))]
    public class RiskAndOpportunity : IRiskAndOpportunity, IGetPersisted
    {
        public RiskAndOpportunity()
        {
        }

        /// <summary>
        /// Used for JSON deserialization; it assigns each value as given.
        /// </summary>
        [JsonConstructor]
        public RiskAndOpportunity(int lineNumber, string comment, decimal? labour, decimal? material, decimal? plant, decimal? subcontract, decimal? other, decimal? percentageLikely)
        {
            LineNumber = lineNumber;
            Comment = comment;
            Labour = labour;
            Material = material;
            Plant = plant;
            Subcontract = subcontract;
            Other = other;
            PercentageLikely = percentageLikely;
        }
        
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public string Comment { get; set; }
        /// <summary>
        /// Every cost amount is nullable, so an empty value stays distinct from zero.
        /// </summary>
        [DataMember]
        public decimal? Labour { get; set; }
        [DataMember]
        public decimal? Material { get; set; }
        [DataMember]
        public decimal? Plant { get; set; }
        [DataMember]
        public decimal? Subcontract { get; set; }
        [DataMember]
        public decimal? Other { get; set; }
        /// <summary>
        /// Stored as given; the code does not restrict its range.
        /// </summary>
        [DataMember]
        public decimal? PercentageLikely { get; set; }
    }
}
