using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{
	/// <summary>
	/// The request class for the AddCodeSet web service method
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class AddCodeSetRequest : IRequest, IRequestResponse
	{
	}
}
