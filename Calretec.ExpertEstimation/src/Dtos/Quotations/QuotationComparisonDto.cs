/*
 * Describes one quotation comparison for protobuf-net transport: its ids, name, description,
 * selected-quoter summary, status strings, the resources being quoted and the list of quoters. The
 * public constructor fills every member in one call. The private parameterless one is left for
 * deserializers and starts with a non-null resource list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Quotations
{
    [ProtoContract]
    public class QuotationComparisonDto 
    {
        /// <summary>
        /// Being private, it forces outside code to use the full constructor, while protobuf-net
        /// can still call it through reflection.
        /// </summary>
        private QuotationComparisonDto()
        {
            QuotationResources = new List<QuotationComparisonResourceDto>();
        }

        public QuotationComparisonDto(
            Guid id,
            Guid resourceLockId,
            string name,
            string description,
            string selectedQuoterName,
            decimal selectedQuoteTotal,
            decimal percentDifference,
            string status,
            string selectedQuoterStatus,
            List<QuotationComparisonResourceDto> resources,
            QuotationComparisonQuoterListDto quoterList
        )
        {
            Id = id;
            ResourceLockId = resourceLockId;
            Name = name;
            Description = description;
            SelectedQuoterName = selectedQuoterName;
            SelectedQuoteTotal = selectedQuoteTotal;
            PercentDifference = percentDifference;
            Status = status;
            SelectedQuoterStatus = selectedQuoterStatus;
            // QuoterList is stored as passed and may be null, unlike the resource list below.
            QuoterList = quoterList;
            // A null resources argument becomes an empty list, so callers can enumerate
            // QuotationResources without a null check.
            QuotationResources = resources ?? new List<QuotationComparisonResourceDto>();
        }

        [ProtoMember(1)]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        public Guid ResourceLockId { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public string Description { get; set; }

        [ProtoMember(5)]
        public string SelectedQuoterName { get; set; }

        [ProtoMember(6)]
        public decimal SelectedQuoteTotal { get; set; }

        [ProtoMember(7)]
        public decimal PercentDifference { get; set; }

        [ProtoMember(8)]
        public string Status { get; set; }

        [ProtoMember(9)]
        public string SelectedQuoterStatus { get; set; }

        [ProtoMember(10,OverwriteList = true)]
        public List<QuotationComparisonResourceDto> QuotationResources { get; set; }

        [ProtoMember(11)]
        public QuotationComparisonQuoterListDto QuoterList { get; set; }
    }
}
