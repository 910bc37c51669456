/*
 * A list of code sets together with the id of the project they came from. The constructor creates
 * CodeSets empty, so code that adds to a new instance needs no null check.
 */
namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using ProtoBuf;

    [Serializable]
	[DataContract]
	[ProtoContract]
	public class CodeScheduleClipboardModel : IAmAClipboardModel
	{
		public CodeScheduleClipboardModel()
		{
			this.CodeSets = new List<CodeSetClipboardModel>();
		}

		[ProtoMember(1)]
		[DataMember]
		public List<CodeSetClipboardModel> CodeSets { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public Guid SourceProjectId { get; set; }
	}
}
