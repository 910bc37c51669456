using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{
	/// <summary>
	/// The paste code sets request
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class PasteCodeSetsRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// The paste context
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public CodeSetsPasteContext PasteContext { get; set; }
	}
}
