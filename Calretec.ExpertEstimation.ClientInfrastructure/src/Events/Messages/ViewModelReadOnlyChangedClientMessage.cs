using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// Use this message type to notify About some changes in Read Only state in Screen.
    /// </summary>
    public class ViewModelReadOnlyChangedClientMessage : ScopedClientMessageBase
    {
        /// <summary>
        /// The lock scope is used as the message scope, so only the screen holding that lock
        /// reacts.
        /// </summary>
        public ViewModelReadOnlyChangedClientMessage(Guid lockScope, bool isReadOnly) : base(lockScope)
        {
            IsReadOnly = isReadOnly;
        }

        public bool IsReadOnly { get; set; }
    }
}
