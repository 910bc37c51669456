/*
 * Carries a sender, a lock record id and a parent lock scope. A responder answers through
 * HasThisLockRecordId, and a true answer also marks the request handled. Handling is optional, so
 * the answer stays false when no responder sets it.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
	public class AnySharedSubItemClientRequest : ClientRequestBase
	{
		private bool _hasThisLockRecordId;

		public AnySharedSubItemClientRequest(object sender, Guid lockRecordId, Guid parentLockScope)
		{
			Sender = sender;
			LockRecordId = lockRecordId;
			ParentLockScope = parentLockScope;
			HasThisLockRecordId = false;
			MustBeHandled = false;
			StopsOnceHandled = true;
		}

		public object Sender { get; set; }

		public Guid LockRecordId { get; set; }

		public Guid ParentLockScope { get; set; }

		/// <summary>
		/// Only a true value writes IsHandled. Setting false afterwards leaves IsHandled true, so a
		/// single positive answer sticks.
		/// </summary>
		public bool HasThisLockRecordId
		{
			get { return _hasThisLockRecordId; }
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
