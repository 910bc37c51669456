/*
 * Bundles a resource clipboard model with an array of take-off set paste requests and a choice of
 * how to resolve a name conflict.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.WebServices.Resource
{
	[ProtoContract]
    [DataContract]
	public class ResourcePasteRequestDto
	{
		[ProtoMember(1)]
		[DataMember]
		public ResourceClipboardModel Resource { get; set; }

		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public TakeOffSetPasteRequest[] NewTakeOffSets { get; set; } = Array.Empty<TakeOffSetPasteRequest>();

		/// <summary>
		/// An enum that is not sent deserializes to its zero value.
		/// </summary>
		[ProtoMember(3)]
		[DataMember]
		public ResourceNameConflictResolution NameConflictResolution { get; set; }
	}
}
