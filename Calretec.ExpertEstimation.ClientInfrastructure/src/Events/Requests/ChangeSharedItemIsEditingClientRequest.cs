/*
 * Scoped request for changing editing state on a shared item. It carries the item's own lock
 * scope, its parent lock scope, the lock record id and the reason.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
	public class ChangeSharedItemIsEditingClientRequest : ScopedClientRequestBase
	{
		public ChangeSharedItemIsEditingClientRequest(Guid lockScope, Guid parentLockScope, Guid lockRecordId, ChangeIsEditingReason reason)
			: base(lockScope)
		{
			ParentLockScope = parentLockScope;
			LockRecordId = lockRecordId;
			Reason = reason;
			// Both flags are set explicitly: StopsOnceHandled false and MustBeHandled true.
			StopsOnceHandled = false;
			MustBeHandled = true;
		}

		public Guid ParentLockScope { get; set; }

		public Guid LockRecordId { get; set; }

		public ChangeIsEditingReason Reason { get; set; }
	}
}
