/*
 * Holds one progress claim date and its comment in settable properties; protobuf serializes it
 * through a surrogate, and Json.NET builds it through the two-argument constructor.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    /// <summary>
    /// ValueObject that holds a Progress Claim date.
    /// </summary>
    [ProtoContract(Surrogate = typeof(ProgressClaimDateSurrogate))]
    public class ProgressClaimDate : IProgressClaimDate, IGetPersisted
    {
        public ProgressClaimDate()
        {
             
        }

        /// <summary>
        /// Copies the date and comment from any IProgressClaimDate; a null argument throws when its
        /// Date is read.
        /// </summary>
        public ProgressClaimDate(IProgressClaimDate progressClaimDate) : this(progressClaimDate.Date, progressClaimDate.Comment)
        {

        }

        [JsonConstructor]
        public ProgressClaimDate(DateTime date, string comment)
        {
            Date = date;
            Comment = comment;
        }

        public DateTime Date { get; set; }
        public string Comment { get; set; }
    }
}
