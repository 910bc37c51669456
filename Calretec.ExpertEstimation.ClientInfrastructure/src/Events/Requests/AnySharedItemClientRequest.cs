/*
 * Adds nothing to AnySharedSubItemClientRequest and passes its arguments straight through, so only
 * its type differs.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
	public class AnySharedItemClientRequest : AnySharedSubItemClientRequest
	{
		public AnySharedItemClientRequest(object sender, Guid lockRecordId, Guid parentLockScope)
			: base(sender, lockRecordId, parentLockScope)
		{
		}
	}
}
