/*
 * Holds one question-style define: its order, name, prompt text, answered value, default, and
 * optional decimal places and bounds.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
	[DataContract(Name = "QuestionDefineReInsert", Namespace = "http://estimation-vendor.example/ExpertEstimation")]
	[Serializable]
	[ProtoContract]
	public class QuestionDefineReInsertModel
    {
        public QuestionDefineReInsertModel()
 {
     
 }
 /// <summary>
 /// Assigns each argument as given. It does not round Value to DecimalPlaces or check it against
 /// MinValue and MaxValue.
 /// </summary>
 public QuestionDefineReInsertModel(int orderNumber, string name, string question, decimal? value, decimal defaultValue, int? decimalPlaces, decimal? minValue, decimal? maxValue)
 {
     OrderNumber = orderNumber;
     Name = name;
     Question = question;
     Value = value;
     DefaultValue = defaultValue;
     DecimalPlaces = decimalPlaces;
     MinValue = minValue;
     MaxValue = maxValue;
 }
        [DataMember]
		[ProtoMember(1)]
		public int OrderNumber { get; set; }

		[DataMember]
		[ProtoMember(2)]
		public string Name { get; set; }

		[DataMember]
		[ProtoMember(3)]
		public string Question { get; set; }

		/// <summary>
		/// Value is nullable while DefaultValue is not, so an unanswered question keeps null here
		/// and holds its default separately.
		/// </summary>
		[DataMember]
		[ProtoMember(4)]
		public decimal? Value { get; set; }

		[DataMember]
		[ProtoMember(5)]
		public decimal DefaultValue { get; set; }

		[DataMember]
		[ProtoMember(6)]
		public int? DecimalPlaces { get; set; }

		[DataMember]
		[ProtoMember(7)]
		public decimal? MinValue { get; set; }

		[DataMember]
		[ProtoMember(8)]
		public decimal? MaxValue { get; set; }
	}
}
