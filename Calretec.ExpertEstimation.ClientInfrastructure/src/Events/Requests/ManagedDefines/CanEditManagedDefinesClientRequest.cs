/*
 * Unscoped request carrying a lock record id and a parent lock scope, with a Proceed vote that
 * starts true and MustBeHandled cleared. Unlike the question-defines variant, it has no LockScope
 * of its own and leaves StopsOnceHandled unset.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ManagedDefines
{
    public class CanEditManagedDefinesClientRequest : ClientRequestBase
    {
        private Boolean _proceed;
        
        public CanEditManagedDefinesClientRequest(Guid lockRecordId, Guid parentLockScope) : base()
        {
            ParentLockScope = parentLockScope;
            LockRecordId = lockRecordId;
            _proceed = true;
            MustBeHandled = false;
        }
        
        public Guid LockRecordId { get; set; }
        
        public Guid ParentLockScope { get; set; }

        public Boolean Proceed
        {
            get {return _proceed;}
            set
            {
                _proceed = value;
                // Only a false value sets IsHandled. A later true does not clear it, so the first
                // false vote stays recorded as handled.
                if (!_proceed)
                {
                    IsHandled = true;
                }
            }
        }
    }
}
