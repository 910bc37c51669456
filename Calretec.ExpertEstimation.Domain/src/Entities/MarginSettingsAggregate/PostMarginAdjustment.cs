/*
 * Carries one post-margin adjustment line: a line number, a free-text description and an optional
 * amount. All three properties are public, read-write and marked as data members, and a surrogate
 * type handles the protobuf form.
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
    [ProtoContract(Surrogate = typeof(PostMarginAdjustmentSurrogate))]
    public class PostMarginAdjustment : IPostMarginAdjustment, IGetPersisted
    {
        public PostMarginAdjustment()
        {}

        [JsonConstructor]
        public PostMarginAdjustment(int lineNumber, string description, decimal? amount)
        {
            this.LineNumber = lineNumber;
            this.Description = description;
            this.Amount = amount;
        }

        [DataMember]
        public int LineNumber
        {
            get;
            set;
        }

        [DataMember]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a line can hold a description with no amount, and null stays distinct from
        /// zero.
        /// </summary>
        [DataMember]
        public decimal? Amount
        {
            get;
            set;
        }
    }
}
