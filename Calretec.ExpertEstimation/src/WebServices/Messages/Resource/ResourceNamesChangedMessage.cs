
/*
 * Carries the new resource names for one project, keyed by resource Guid.
 */
using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
	[DataContract, ProtoContract]
	public sealed class ResourceNamesChangedMessage : ProjectScopedMessage
	{
		[DataMember, ProtoMember(1, OverwriteList = true)]
		public Dictionary<Guid, string> NewResourceNamesById { get; set; }= new Dictionary<Guid, string>();

		public ResourceNamesChangedMessage()
			: base(Guid.Empty)
		{
		}

		public ResourceNamesChangedMessage(Guid projectId, Dictionary<Guid, string> newResourceNamesById)
			: base(projectId)
		{
			// Stores the caller's dictionary by reference; passing null leaves the property null
			// rather than empty.
			NewResourceNamesById = newResourceNamesById;
		}
	}
}
