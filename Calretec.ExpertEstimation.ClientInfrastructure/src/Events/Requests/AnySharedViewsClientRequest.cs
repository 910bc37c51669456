/*
 * Scoped request with a sender and lock record id, answered through HasThisLockRecordId. Handling
 * is optional, so the default answer is false.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
	public class AnySharedViewsClientRequest : ScopedClientRequestBase
	{
		private bool _hasThisLockRecordId;

		public AnySharedViewsClientRequest(object sender, Guid lockRecordId, Guid lockScope)
			: base(lockScope)
		{
			Sender = sender;
			LockRecordId = lockRecordId;
			MustBeHandled = false;
		}

		public object Sender { get; set; }

		public Guid LockRecordId { get; set; }

		public bool HasThisLockRecordId
		{
			get { return _hasThisLockRecordId; }
			// A true value also sets IsHandled; false leaves IsHandled untouched and never clears
			// it.
			set
			{
				_hasThisLockRecordId = value;
				if (_hasThisLockRecordId)
				{
					IsHandled = true;
				}
			}
		}
	}
}
