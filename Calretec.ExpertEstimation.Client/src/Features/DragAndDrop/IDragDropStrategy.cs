/*
 * Performs a drop with untyped data under the given lock scope.
 */
using System;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    public interface IDragDropStrategy
    {
        void Execute(Guid lockScope, object dropData);
    }
}
