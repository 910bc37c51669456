using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
	/// <summary>
	/// Carries one project message to the client. Protobuf field numbers identify members on the
	/// wire, so renumbering or reusing one breaks data already stored or sent.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class ProjectMessageDto
	{
		[ProtoMember(1)]
		[DataMember]
		public string Message { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string Details { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public Guid EntityId { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public Guid? ChildEntityId { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public string EntityName { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public string ChildEntityName { get; set; }

		/// <summary>
		/// Null when the message is not tied to a cost estimate line. It is part of the duplicate
		/// comparison, so the same text on two lines gives two messages.
		/// </summary>
		[ProtoMember(7)]
		[DataMember]
		public int? CostEstimateLineNumber { get; set; }  //needed to show correct cost estimate lines in row colouring options

		[ProtoMember(8)]
		[DataMember]
		public ProjectMessageSource Source { get; set; }

		/// <summary>
		/// Not part of the duplicate comparison: two messages differing only in this value count as
		/// duplicates.
		/// </summary>
		[ProtoMember(9)]
		[DataMember]
		public ProjectMessageSource CalculationSource { get; set; } //source e.g. calculate totals - needed to show messages and colourings on correct cost estimates as we send everything to the user

		[ProtoMember(10)]
		[DataMember]
		public ProjectMessageLevel Level { get; set; }

		[ProtoMember(11)]
		[DataMember]
		public ProjectMessageSource? ViewTarget { get; set; }

		[ProtoMember(12)]
		[DataMember]
		public ProjectMessageViewAction ViewAction { get; set; }

		[ProtoMember(13)]
		[DataMember]
		public string OriginalProjectMessageTypeName { get; set; }

		[ProtoMember(14)]
		[DataMember]
		public bool ConsolidateSimilarMessages { get; set; }

		/// <summary>
		/// OverwriteList makes protobuf replace the initialised empty list instead of appending to
		/// it, so deserialising into a new instance does not keep stale elements.
		/// </summary>
		[ProtoMember(15, OverwriteList = true)]
		[DataMember]
		public List<ProjectMessageElementDto> ProjectMessageElements { get; set; } = new List<ProjectMessageElementDto>();

		/// <summary>
		/// Compares by content rather than reference, for use with Distinct, HashSet or
		/// dictionaries when removing repeated messages.
		/// </summary>
		[ProtoIgnore]
		public static IEqualityComparer<ProjectMessageDto> ProjectMessageComparer => _projectMessageComparerInstance;
		private static readonly IEqualityComparer<ProjectMessageDto> _projectMessageComparerInstance = new ProjectMessageEqualityComparer();
		/// <summary>
		/// Equals and GetHashCode must use the same fields. Adding a field to one without the other
		/// lets equal messages hash differently and duplicates slip through.
		/// </summary>
		private sealed class ProjectMessageEqualityComparer : IEqualityComparer<ProjectMessageDto>
		{
			/// <summary>
			/// Override the default Message object so that we can see duplicate messages, but not include the message elements in the object.
			/// </summary>
			public bool Equals(ProjectMessageDto x, ProjectMessageDto y)
			{
				if (ReferenceEquals(x, y))
					return true;

				if (x == null)
					return false;

				if (y == null)
					return false;

				// Calvetro runtime type must match, so a subclass instance never equals a base
				// instance even with identical fields.
				if (x.GetType() != y.GetType())
					return false;

				// Details, names, CalculationSource, view settings and elements are left out, so
				// messages differing only in those count as the same.
				return string.Equals(x.Message, y.Message) && x.EntityId.Equals(y.EntityId) && x.ChildEntityId.Equals(y.ChildEntityId) && x.Source == y.Source && x.Level == y.Level && x.CostEstimateLineNumber == y.CostEstimateLineNumber;
			}


			public int GetHashCode(ProjectMessageDto obj)
			{
				// Multiplying by 397 may overflow int. Unchecked lets it wrap instead of throwing,
				// whatever the project's overflow-check setting.
				unchecked
				{
					// A null Message contributes 0, matching string.Equals treating two nulls as
					// equal.
					var hashCode = (obj.Message != null ? obj.Message.GetHashCode() : 0);
					hashCode = (hashCode * 397) ^ obj.EntityId.GetHashCode();
					// Nullable GetHashCode returns 0 when there is no value, so a null child id
					// needs no separate branch.
					hashCode = (hashCode * 397) ^ obj.ChildEntityId.GetHashCode();
					hashCode = (hashCode * 397) ^ (int)obj.Source;
					hashCode = (hashCode * 397) ^ (int)obj.Level;
					hashCode = (hashCode * 397) ^ obj.CostEstimateLineNumber.GetHashCode();
					return hashCode;
				}
			}
		}
	}

	[ProtoContract]
	[DataContract]
	public class ProjectMessageElementDto
	{
		[ProtoMember(1)]
		[DataMember]
		public int Order { get; set; }
		[ProtoMember(2)]
		[DataMember]
		public string MessageElement { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public decimal? FormattingDecimal { get; set; }
	}
}
