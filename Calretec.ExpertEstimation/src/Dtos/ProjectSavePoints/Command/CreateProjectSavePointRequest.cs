/*
 * Asks for a new save point with a name and a description, plus two flags: one about exporting the
 * project and one about whether that export includes save points.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command
{
	[ProtoContract, DataContract]
	public class CreateProjectSavePointRequest : IRequest, IRequestResponse
	{
		public CreateProjectSavePointRequest()
		{
		}

		[ProtoMember(1), DataMember]
		public string Name { get; set; }

		[ProtoMember(2), DataMember]
		public string Description { get; set; }

		/// <summary>
		/// Both flags default to false when they are not sent.
		/// </summary>
		[ProtoMember(3), DataMember]
		public bool ExportProject { get; set; }

		[ProtoMember(4), DataMember]
		public bool ExportProjectIncludesSavePoints { get; set; }
	}
}
