/*
 * Holds a message text with a severity as an observable object, and supplies an equality comparer
 * that treats two instances as equal when their runtime types, severities and texts all match.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class StaticClientMessage : PropertyChangedBaseEx
    {
        private string message;
        private AlertSeverity severity;

        public StaticClientMessage(string message, AlertSeverity severity)
        {
            Message = message;
            Severity = severity;
        }

        public string Message
        {
            get { return message; }
            set
            {
                // Ordinal comparison, so text that differs only in case still counts as a change
                // and triggers the notification.
                if (string.Equals(message, value, StringComparison.Ordinal)) return;
                message = value;
                NotifyOfPropertyChange(nameof(Message));
            }
        }

        public AlertSeverity Severity
        {
            get { return severity; }
            set
            {
                // Assigning the same severity again returns early, so no change notification is
                // raised.
                if (Equals(severity, value)) return;
                severity = value;
                NotifyOfPropertyChange(nameof(Severity));
            }
        }
    }

    public class StaticClientMessageComparer : IEqualityComparer<StaticClientMessage>
    {
        public bool Equals(StaticClientMessage x, StaticClientMessage y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (ReferenceEquals(x, null)) return false;
            if (ReferenceEquals(y, null)) return false;
            // Runtime types must match exactly, so a subclass instance never equals a base
            // instance holding the same values.
            if (x.GetType() != y.GetType()) return false;
            return x.Severity == y.Severity && x.Message == y.Message;
        }

        public int GetHashCode([SuppressMessage("ReSharper", "ParameterHidesMember")] StaticClientMessage obj)
        {
            unchecked
            {
                // Agrees with Equals, since equal texts and severities give equal hashes; with a
                // null Message the left term is 0, so a severity with underlying value 2 hashes to
                // 2; unchecked keeps the multiply wrapping on overflow even in a checked build;
                // obj is expected to be non-null.
                return ((obj.Message != null ? obj.Message.GetHashCode() : 0) * 397) ^ (int)obj.Severity;
            }
        }
    }
}
