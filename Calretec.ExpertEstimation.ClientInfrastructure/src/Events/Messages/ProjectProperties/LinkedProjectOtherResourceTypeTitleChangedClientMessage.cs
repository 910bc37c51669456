/*
 * Carries one linked project Guid, set once by an expression-bodied constructor and exposed
 * through a get-only property.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties
{
	public class LinkedProjectOtherResourceTypeTitleChangedClientMessage : ClientMessageBase
	{
		public Guid LinkedProjectId { get; }

		public LinkedProjectOtherResourceTypeTitleChangedClientMessage(Guid linkedProjectId) =>
			LinkedProjectId = linkedProjectId;
	}
}
