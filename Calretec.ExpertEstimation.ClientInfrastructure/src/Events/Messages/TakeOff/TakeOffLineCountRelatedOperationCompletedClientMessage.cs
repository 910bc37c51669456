/*
 * Scoped message signalling completion of an operation affecting the take-off line count,
 * optionally carrying a line number to select.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    public class TakeOffLineCountRelatedOperationCompletedClientMessage : ScopedClientMessageBase    
    {
        public int? LineNumbertoSelect { get; }

        /// <summary>
        /// lineNumbertoSelect defaults to null when the caller gives no line number.
        /// </summary>
        public TakeOffLineCountRelatedOperationCompletedClientMessage(Guid scopeId, int? lineNumbertoSelect = default) : base(scopeId)
        {
            LineNumbertoSelect = lineNumbertoSelect;
        }
    }
}
