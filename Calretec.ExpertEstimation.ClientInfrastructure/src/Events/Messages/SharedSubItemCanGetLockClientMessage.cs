/*
 * Message describing a lock request for a shared sub item through its sender, lock record id and
 * parent lock scope.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class SharedSubItemCanGetLockClientMessage : ClientMessageBase
    {
        public object Sender { get; set; }
        public Guid LockRecordId { get; set; }
        public Guid ParentLockScope { get; set; }
        /// <summary>
        /// The constructor does not set this flag, so it starts false; its public setter lets a
        /// receiver mark the message as handled.
        /// </summary>
        public bool IsHandled { get; set; }
        public SharedSubItemCanGetLockClientMessage(object sender, Guid lockRecordId, Guid parentLockScope)
        {
            Sender = sender;
            LockRecordId = lockRecordId;
            ParentLockScope = parentLockScope;
        }
    }
}
