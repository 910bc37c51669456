using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{
	/// <summary>
	/// The response returned by remove code sets
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class RemoveCodeSetsResponse : DeleteResponse
	{

		/// <summary>
		/// The code sets removed by the operation
		/// </summary>
		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public List<CodeSetReInsertModel> ReInsertModels { get; set; } = new List<CodeSetReInsertModel>();
	}
}
