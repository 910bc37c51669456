using System;
using Calretec.ExpertEstimation.Domain.UndoSteps;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    /// <summary>
    /// A group of steps that together reverse one user change. ClientId ties it to a client, so a
    /// purge for that client can remove it.
    /// </summary>
    public interface IUndoableOperation
    {
        /// <summary>
        /// Unique id that the undo manager uses to find this operation when Undo is called with an
        /// id.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// An id that identifies the client which made the modifications.
        /// </summary>
        int ClientId { get; }

        /// <summary>
        /// Indicated whether the operation has defined any steps to undo.
        /// </summary>
        bool HasSteps { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the operation is undone in the same sequence as it was added.
        /// </summary>
        bool ReverseUndoOrder { get; set; }

        /// <summary>
        /// <para> This method is used to include a step within the operation. A "Step" within an operation can be thought of as a group of information
        /// which needs to be captured for a specific purpose. For example, consider the scenario of "renaming" a resource. It can be broken down
        /// into 2 steps - updating a Name property and broadcasting a AggregateModifiedMessage. When replacing the name, we need to cache the
        /// Original value. So when undoing a replace operation, we'll broadcast a AggregateModifiedMessage and then restore the original value.</para>
        ///
        /// <para>A better example for using op-steps is consider the scenario of "deleting a resource". This operation can be broken down into 5 steps -
        /// delete resource, delete all assignments, delete all custom cost matrix items for the resource, remove from quotation and (potentially) reset
        /// owning cost estimate fields. When undoing a delete operation, we'll need to "undo" each of these steps depending on the &lt;T&gt; passed to this
        /// method. Once the undo has been completed by the manager the message bus will be notified and the clients updated.</para>
        ///
        /// <para>As illustrated above, the ResourceService implements the steps for each operation inline. But an alternative approach is to implement steps
        /// as nested classes were the call to Include would look simlar to this:</para>
        /// <para><code>var op = sessionStateManager.CreateUndoableOperationForSession();</code></para>
        /// <para><code>op.Include(ResourceService.DeleteResourceOperation.DeleteResource());</code></para>
        /// <para><code>op.Include(ResourceService.DeleteResourceOperation.DeleteAssignments());</code></para>
        /// <para><code>op.Include(ResourceService.DeleteResourceOperation.DeleteCostMatrixItems());</code></para>
        /// <para><code>op.Include(ResourceService.DeleteResourceOperation.RemoveFromQuote());</code></para>
        /// <para><code>op.Include(ResourceService.DeleteResourceOperation.UpdateReferences());</code></para>
        ///
        /// <para>That is, the logic for modifying a resource is completly nested within the resource service. This is still a valid approach but requires
        /// an extra class for each operation as well as the haphazard dependency injection that is needed since nested classes can't define constructors.</para>
        /// </summary>
        /// <typeparam name="T">The op-step</typeparam>
        /// <param name="stateCapturer">Callback actions. Generally, this involves capturing the original state of an object for a given Step and updating the op.</param>
        void Include<T>(Action<T> stateCapturer) where T : IUndoableOperationStep;

        /// <summary>
        /// Performs all steps in the operation sequentially in the order which they were added. The number of steps undone doesn't matter - there
        /// is no restriction that all steps must be undone like a BeginTransaction / RollbackTransaction style flow. This is  to allow for the
        /// implementation of dissimilar op-steps (Not in use at the time of writing), in addition to implementing Undo / Redo stacks using the same
        /// code.
        /// </summary>
        bool Undo();
    }
}
