/*
 * Scoped request asking about a lock scope and lock record id pair. The scope goes to the base
 * constructor and the record id is kept here, so a responder can compare both. Handling is
 * optional.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
	public class AnySharedViewsWithLockScopeAndLockRecordIdClientRequest : ScopedClientRequestBase
	{
		/// <summary>
		/// Backing field for the answer; it starts false.
		/// </summary>
		private bool _hasThisLockscopeAndLockRecordId;
		
		public AnySharedViewsWithLockScopeAndLockRecordIdClientRequest(object sender, Guid lockRecordId, Guid lockScope)
			: base(lockScope)
		{
			Sender = sender;
			LockRecordId = lockRecordId;
			MustBeHandled = false;
		}

		public object Sender { get; set; }
		
		public Guid LockRecordId { get; set; }		
		
		public bool HasThisLockscopeAndLockRecordId
		{
			get => _hasThisLockscopeAndLockRecordId;
			// Writing true also sets IsHandled; writing false does not reset it.
			set
			{
				_hasThisLockscopeAndLockRecordId = value;

				if (_hasThisLockscopeAndLockRecordId)
				{
					IsHandled = true;
				}
			}
		}
	}
}
