/*
 * Targets one save point by its Id and carries the Description to replace its current one.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command
{
	[ProtoContract, DataContract]
	public class UpdateSavePointDescriptionRequest : IRequest, IRequestResponse
	{
		public UpdateSavePointDescriptionRequest()
		{
		}

		[ProtoMember(1), DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2), DataMember]
		public string Description { get; set; }
	}
}
