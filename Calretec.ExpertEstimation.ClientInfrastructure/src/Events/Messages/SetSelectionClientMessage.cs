/*
 * Scoped message carrying an array of T items; the constructor takes only the scope, so Items
 * stays null until assigned.
 */
using System;

// ReSharper disable CheckNamespace
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class SetSelectionClientMessage<T> : ScopedClientMessageBase
    {
        public SetSelectionClientMessage(Guid scopeId) : base(scopeId) { }

        public T[] Items { get; set; }
    }
}
