namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using ProtoBuf;

    /// <summary>
    /// A code set on the clipboard with the codes that were copied (and their ancestors). Items
    /// need not be in tree order: the tree is rebuilt from each code's ParentId. SourceProjectId
    /// tells a paste into the same project from one into another.
    /// </summary>
    [Serializable]
	[DataContract]
	[ProtoContract]
	public class CodeSetClipboardModel : IAmAClipboardModel
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string Name { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public string Description { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public string Reference { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public bool ValuesCalculatedBasedOnSpreadResults { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public Guid SourceProjectId { get; set; }

		[ProtoMember(7)]
		[DataMember]
		public List<CodeClipboardModel> Items { get; set; } = new List<CodeClipboardModel>();
	}
}
