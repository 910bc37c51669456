/*
 * Unscoped request carrying a lock record id, a lock scope and a parent lock scope. It also holds
 * a Proceed vote that starts true.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate.QuestionDefines;

public class CanEditQuestionDefinesRequestClientRequest : ClientRequestBase
{
    private bool _proceed;

    public CanEditQuestionDefinesRequestClientRequest(Guid lockRecordId, Guid lockScope, Guid parentLockScope)
    {
        LockRecordId = lockRecordId;
        LockScope = lockScope;
        ParentLockScope = parentLockScope;
        // The constructor clears MustBeHandled and sets StopsOnceHandled, so a false Proceed,
        // which marks the request handled, also meets that stopping condition.
        MustBeHandled = false;
        StopsOnceHandled = true;
        _proceed = true;
    }

    public bool Proceed
    {
        get { return _proceed; }
        set
        {
            _proceed = value;
            // Setting false also sets IsHandled. Setting true again never clears it, so one false
            // vote sticks.
            if (!_proceed)
            {
                IsHandled = true;
            }
        }
    }

    public Guid LockScope { get; set; }

    public Guid ParentLockScope { get; set; }
    
    public Guid LockRecordId { get; set; }
}
