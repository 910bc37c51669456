/*
 * Targets one save point by its Id and carries the new Name to give it.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command
{
	[ProtoContract, DataContract]
	public class UpdateSavePointNameRequest : IRequest, IRequestResponse
	{
		public UpdateSavePointNameRequest()
		{
		}

		[ProtoMember(1), DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2), DataMember]
		public string Name { get; set; }
	}
}
