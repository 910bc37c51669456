/*
 * Maps resource ids to new name strings in a single dictionary, marked for protobuf-net,
 * DataContractSerializer and binary serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.WebServices.Resource
{
	[ProtoContract]
    [DataContract]
	[Serializable]
	public class BulkResourceRenameDto
	{
		/// <summary>
		/// OverwriteList makes protobuf-net replace the initialized dictionary rather than merge
		/// into it, and each Guid key can appear only once.
		/// </summary>
		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, string> NewResourceNamesById { get; set; } = new Dictionary<Guid, string>();
	}
}
