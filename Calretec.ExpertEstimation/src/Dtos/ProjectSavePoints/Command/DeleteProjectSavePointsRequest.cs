/*
 * Names the save points to delete by their ids, so several can be removed in one request.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command
{
	[ProtoContract, DataContract]
	public class DeleteProjectSavePointsRequest : IRequest, IRequestResponse
	{
		public DeleteProjectSavePointsRequest()
		{
		}

		/// <summary>
		/// Starts as an empty list, so an unfilled request carries no ids rather than null.
		/// </summary>
		[ProtoMember(1), DataMember]
		public List<Guid> IdsToRemove { get; set; } = new List<Guid>();
	}
}
