/*
 * Tracks one messaging user's profile details and the client instances they have connected, each
 * instance keyed by its ClientId. The constructor builds the starting instance list from the DTO,
 * resolving each project id to a name. AddInstance and RemoveInstance then keep that list current
 * as instances come and go, and the connection changes they make update LastOnline.
 * ConnectedInstances hands out an array copy, so callers cannot change the internal list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ConnectedClients
{
	public class ConnectedUserModel : IConnectedUserModel
	{
		private readonly IList<IUserConnectionDetails> _connectedInstances = new List<IUserConnectionDetails>();

		public ConnectedUserModel(ConnectedUserForMessagingDto userDto, IDictionary<Guid, string> knownProjectNames)
		{
			UserTokenId = userDto.UserTokenId;
			UserName = userDto.Username;
			DisplayName = userDto.DisplayName;
			EmailAddress = userDto.EmailAddress;
			PhoneNumber = userDto.PhoneNumber;
			// A missing last-online time becomes DateTime.MinValue, not null.
			LastOnline = userDto.LastOnline ?? DateTime.MinValue;
			IsOnline = userDto.IsOnline;
			// Null or empty UserInstances gives no instances; otherwise each one is wrapped with a
			// resolved project name.
			var connectionDetails = userDto.UserInstances.IsNullOrEmpty()
				? new IUserConnectionDetails[0]
				: userDto.UserInstances.Select(i =>
					{
						// A missing project id gives "No Project Open". An id not found in
						// knownProjectNames gives null from GetValueOrDefault, which the next line
						// turns into "Unknown".
						var projectName = i.ProjectId.IsNullOrEmpty() ? "No Project Open" : knownProjectNames.GetValueOrDefault(i.ProjectId.Value);
						return new UserConnectionDetailsModel(i, projectName ?? "Unknown");
					})
					.ToArray();
			_connectedInstances.AddRange(connectionDetails);
		}

		public Guid UserTokenId { get; private set; }

		public string UserName { get; }

		public string DisplayName { get; private set; }

		public string EmailAddress { get; private set; }

		public string PhoneNumber { get; private set; }

		public DateTime LastOnline { get; private set; }

		public bool IsOnline { get; private set; }

		/// <summary>
		/// Returns a new array on each call.
		/// </summary>
		public IUserConnectionDetails[] ConnectedInstances => _connectedInstances.ToArray();

		public void AddInstance(ConnectedInstanceForMessagingDto messageInstanceWithOpenedProjectDto, IDictionary<Guid, string> projectNamesById)
		{
			var projectId = messageInstanceWithOpenedProjectDto.ProjectId;
			// Unlike the constructor, an unknown or missing project here gives an empty name.
			var projectName = projectId != null && projectNamesById.ContainsKey(projectId.Value) ? projectNamesById[projectId.Value] : string.Empty;
			// Instances are matched on ClientId. A repeated add for the same client updates its
			// project details instead of adding a second entry.
			var existingClient = _connectedInstances.FirstOrDefault(c => c.ClientId == messageInstanceWithOpenedProjectDto.ClientId);
			if (existingClient == null)
			{
				_connectedInstances.Add(new UserConnectionDetailsModel(messageInstanceWithOpenedProjectDto, projectName));
				// LastOnline is stamped with local time only when a new instance is added, not
				// when an existing one is updated.
				LastOnline = DateTime.Now;
			}
			else
			{
				// already exists so just update the project details
				existingClient.ProjectId = projectId;
				existingClient.ProjectName = projectName;
			}
		}

		public void RemoveInstance(ConnectedInstanceForMessagingDto messageRemovedInstanceDto)
		{
			var existingInstance = _connectedInstances.FirstOrDefault(i => i.ClientId == messageRemovedInstanceDto.ClientId);
			if (existingInstance == null)
			{
				// doesn't exist so nothing to update
				return;
			}

			// Removes only the first instance with that ClientId, then stamps LastOnline with
			// local time.
			_connectedInstances.Remove(existingInstance);
			LastOnline = DateTime.Now;
		}

		public void UpdateUserDetails(string displayName, string emailAddress, string phoneNumber)
		{
			DisplayName = displayName;
			EmailAddress = emailAddress;
			PhoneNumber = phoneNumber;
		}
	}
}
