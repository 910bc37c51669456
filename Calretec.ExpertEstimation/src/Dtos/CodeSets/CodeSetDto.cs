using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CodeSets
{
	/// <summary>
	/// A code set with its settings and, when loaded with items, its codes: RootCode is the
	/// invisible top of the tree and Items holds every code, each naming its parent by ParentId.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class CodeSetDto : EntityDto, ICodeSetBase
	{
		[ProtoMember(1)]
		[DataMember]
		public string Name { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string Description { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public string Reference { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public bool ValuesCalculatedBasedOnSpreadResults { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public CodeSetInheritAllocationsMode InheritAllocationsMode { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public CodeDto RootCode { get; set; }

		[ProtoMember(7, OverwriteList = true)]
		[DataMember]
		public List<CodeDto> Items { get; set; } = new List<CodeDto>();
	}
}
