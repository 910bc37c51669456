/*
 * Carries one progress claim date with a comment, as a protobuf-net and DataContract message
 * implementing IProgressClaimDate.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class ProgressClaimDateDto : IProgressClaimDate
    {
        public ProgressClaimDateDto()
        {
        }

        public ProgressClaimDateDto(DateTime date, string comment)
        {
            this.Date = date;
            this.Comment = comment;
        }

        /// <summary>
        /// Copies the date and comment from any IProgressClaimDate; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public ProgressClaimDateDto(IProgressClaimDate progressClaimDate)
        {
            this.Date = progressClaimDate.Date;
            this.Comment = progressClaimDate.Comment;
        }

        [ProtoMember(1), DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Comment's wire tag is 12. Changing it would make previously written comments unreadable.
        /// </summary>
        [ProtoMember(12), DataMember]
        public string Comment { get; set; }
    }
}
