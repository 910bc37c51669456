using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{
	/// <summary>
	/// The request class for the ReinsertCodeSets web service method
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class ReinsertCodeSetsRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// The code sets to reinsert
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public List<CodeSetReInsertModel> CodeSetsToReinsert { get; set; } = new List<CodeSetReInsertModel>();
	}
}
