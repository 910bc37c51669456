/*
 * Abstract base for scoped ribbon check-state messages, adding a read-only IsChecked flag to the
 * scope.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public abstract class RibbonCheckChangedClientMessage : ScopedClientMessageBase
    {
        /// <summary>
        /// lockScope is passed on and becomes the base ScopeId.
        /// </summary>
        protected RibbonCheckChangedClientMessage(Guid lockScope, bool isChecked) : base(lockScope)
        {
            IsChecked = isChecked;
        }

        public bool IsChecked { get; }
    }
}
