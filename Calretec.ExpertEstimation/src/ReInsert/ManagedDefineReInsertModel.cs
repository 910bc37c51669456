/*
 * Holds one named define value with its order, description, reference text and link to a
 * spreadsheet named reference, in a shape both serializers can store and restore.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
	[DataContract(Name = "ManagedDefineReInsert", Namespace = "http://estimation-vendor.example/ExpertEstimation")]
	[Serializable]
	[ProtoContract]
	public class ManagedDefineReInsertModel
    {
        /// <summary>
        /// Left empty so that protobuf-net can create the object and then set each tagged property
        /// from the stream.
        /// </summary>
        public ManagedDefineReInsertModel()
        {
        }
        /// <summary>
        /// Copies every argument straight to its property without checks. The parameter order
        /// differs from the property order, so pass positional arguments carefully, especially the
        /// three adjacent strings.
        /// </summary>
        public ManagedDefineReInsertModel(int orderNumber, string name, string description, decimal value, string reference, string spreadsheetNamedReference, string tokenisedSpreadsheetNamedReference, Guid spreadsheetId)
        {
            OrderNumber = orderNumber;
            Name = name;
            Description = description;
            Value = value;
            Reference = reference;
            SpreadsheetNamedReference = spreadsheetNamedReference;
            TokenisedSpreadsheetNamedReference = tokenisedSpreadsheetNamedReference;
            SpreadsheetId = spreadsheetId;
        }

        /// <summary>
        /// Tags follow the property order here, not the constructor order: SpreadsheetId is tag 5
        /// while Reference is tag 8.
        /// </summary>
        [ProtoMember(1)]
		[DataMember]
		public int OrderNumber { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string Name { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public string Description { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public decimal Value { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public Guid SpreadsheetId { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public string SpreadsheetNamedReference { get; set; }

		[ProtoMember(7)]
		[DataMember]
		public string TokenisedSpreadsheetNamedReference { get; set; }

		[ProtoMember(8)]
		[DataMember]
		public string Reference { get; set; }
	}
}
