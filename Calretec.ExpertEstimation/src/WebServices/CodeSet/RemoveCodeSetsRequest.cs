using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{
	/// <summary>
	/// The remove code sets request
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class RemoveCodeSetsRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// The code set ids to be removed
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public List<Guid> CodeSetIds { get; set; } = new List<Guid>();
	}
}
