/*
 * Records which client instance a user is connected with and its current project. The id and name
 * are settable so that an existing entry can be updated in place.
 */
using System;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ConnectedClients
{
	public class UserConnectionDetailsModel : IUserConnectionDetails
	{
		public UserConnectionDetailsModel(ConnectedInstanceForMessagingDto detail, string projectName)
		{
			ProjectName = projectName;
			// A missing project id is stored as Guid.Empty here, although the property itself can
			// later be set to null.
			ProjectId = detail.ProjectId ?? Guid.Empty;
			ClientId = detail.ClientId;
		}

		public string ProjectName { get; set; }
		public Guid? ProjectId { get; set; }
		public int ClientId { get; set; }
	}
}
