/*
 * Models a quotation comparison for reinsertion. The comparison holds a quoter list and an array
 * of resource lines, and each quoter carries its factor, notes, selection flags, quote lines and
 * an optional independent cost estimate. Callers build instances through the public constructors,
 * which copy arguments unchanged, while the protected parameterless constructors and private
 * setters let serializers create and fill them. These contracts give no DataContract name or
 * namespace, so the class name and CLR namespace form the contract name.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
	[DataContract]
	[ProtoContract]
	public class QuotationComparisonReinsertModel
	{
		/// <summary>
		/// Protected, so outside code cannot create an empty comparison, while protobuf-net can
		/// still use this constructor when reading.
		/// </summary>
		protected QuotationComparisonReinsertModel()
		{
		}

		public QuotationComparisonReinsertModel(Guid id, string name, string description, Guid resourceLockId, QuotationComparisonQuoterListReinsertModel quotationComparisonQuoterListReinsertModel, QuotationComparisonResourceReinsertModel[] quotationComparisonResourceReinsertModels)
		{
			Id = id;
			Name = name;
			Description = description;
			ResourceLockId = resourceLockId;
			QuotationComparisonQuoterList = quotationComparisonQuoterListReinsertModel;
			QuotationResources = quotationComparisonResourceReinsertModels;
		}

		[DataMember]
        [ProtoMember(1)]
        public Guid Id { get; private set; }

        [DataMember]
		[ProtoMember(2)]
	    public string Name { get; private set; }

		[DataMember]
		[ProtoMember(3)]
		public string Description { get; private set; }

		/// <summary>
		/// ResourceLockId has a protected setter, so a subclass may change it after construction.
		/// The other properties cannot be changed once the object is built.
		/// </summary>
		[DataMember]
		[ProtoMember(4)]
		public Guid ResourceLockId { get; protected set; }

		[DataMember]
		[ProtoMember(5)]
		public QuotationComparisonQuoterListReinsertModel QuotationComparisonQuoterList { get; private set; }

		/// <summary>
		/// The constructor assigns the given array directly, so passing null replaces this empty
		/// default with null.
		/// </summary>
		[DataMember]
		[ProtoMember(7, OverwriteList = true)]
		public QuotationComparisonResourceReinsertModel[] QuotationResources { get; private set; } = Array.Empty<QuotationComparisonResourceReinsertModel>();
	}

	[DataContract]
	[ProtoContract]
	public class QuotationComparisonResourceReinsertModel
    {
        protected QuotationComparisonResourceReinsertModel()
        {
        }

        /// <summary>
        /// Sets only four of the seven properties. OriginalRateAdjustment, OriginalSupplier and
        /// OriginalState keep their defaults unless a protobuf-net read fills them, because nothing
        /// else in this class sets them.
        /// </summary>
        public QuotationComparisonResourceReinsertModel(Guid id, int lineNumber, Guid resourceId, decimal? quotedQuantity)
        {
            Id = id;
            LineNumber = lineNumber;
            ResourceId = resourceId;
            QuotedQuantity = quotedQuantity;
        }

        /// <summary>
        /// Only QuotedQuantity carries DataMember, so DataContractSerializer writes just that
        /// property while protobuf-net writes all seven tags.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; private set; }

        [ProtoMember(2)]
        public int LineNumber { get; private set; }

        [ProtoMember(3)]
        public Guid ResourceId { get; private set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal? QuotedQuantity { get; private set; }

        [ProtoMember(5)]
        public decimal OriginalRateAdjustment { get; private set; }

        [ProtoMember(6)]
        public string OriginalSupplier { get; private set; }

        [ProtoMember(7)]
        public ResourceState OriginalState { get; private set; }
	}

	[DataContract]
	[ProtoContract]
	public class QuotationComparisonQuoterListReinsertModel
	{
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public QuotationComparisonQuoterReinsertModel[] Quoters { get; set; } = Array.Empty<QuotationComparisonQuoterReinsertModel>();

		public QuotationComparisonQuoterListReinsertModel() { }

		/// <summary>
		/// Stores the array as passed, so a null argument overrides the empty default.
		/// </summary>
		public QuotationComparisonQuoterListReinsertModel(QuotationComparisonQuoterReinsertModel[] quoters)
		{
			Quoters = quoters;
		}
	}

	[DataContract]
	[ProtoContract]
	public class QuotationComparisonQuoterReinsertModel
    {
        protected QuotationComparisonQuoterReinsertModel()
        {
        }

        /// <summary>
        /// Copies all nine arguments unchanged. SelectedQuote and SelectedQuoteConfirmed are
        /// separate flags, and nothing here keeps them consistent with each other.
        /// </summary>
        public QuotationComparisonQuoterReinsertModel(Guid id, string name, decimal quoterFactor, string notes, bool selectedQuote, bool selectedQuoteConfirmed, QuotationComparisonQuoteLineReinsertModel[] quoteLines, CostEstimateReInsertModel independentCostEstimate, bool automaticProportioning)
        {
            Name = name;
            Id = id;
            QuoterFactor = quoterFactor;
            Notes = notes;
            SelectedQuote = selectedQuote;
            SelectedQuoteConfirmed = selectedQuoteConfirmed;
            QuoteLines = quoteLines;
            IndependentCostEstimate = independentCostEstimate;
            AutomaticProportioning = automaticProportioning;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }
        [DataMember]
        [ProtoMember(3)]
        public string Notes { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal QuoterFactor { get; set; }

        [DataMember]
        [ProtoMember(5, OverwriteList = true)]
        public QuotationComparisonQuoteLineReinsertModel[] QuoteLines { get; set; } = Array.Empty<QuotationComparisonQuoteLineReinsertModel>();

		[DataMember]
		[ProtoMember(6)]
		public bool SelectedQuote { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public bool SelectedQuoteConfirmed { get; set; }

        /// <summary>
        /// The independent estimate may be null, in which case protobuf-net writes nothing for tag
        /// 8.
        /// </summary>
        [DataMember]
        [ProtoMember(8)]
        public CostEstimateReInsertModel IndependentCostEstimate { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public bool AutomaticProportioning { get; set; }
    }
}
