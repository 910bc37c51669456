using Autofac;
using Calretec.ExpertEstimation.Domain.UndoSteps;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Infrastructure
{
    /// <remarks>We're passing in a function that represents our "one-use" container to handle the disposal and resolution of individual steps</remarks>
    /// <seealso cref="Calretec.ExpertEstimation.Domain.Interfaces.IUndoableOperation" />
    public sealed class UndoableOperation : IUndoableOperation
    {
        private readonly ILockManager _lockManager;
        private readonly Func<IComponentContext> _componentContextFactory;
        /// <summary>
        /// Steps are kept as resolver functions rather than instances, so each step is resolved and
        /// its state captured only when Undo runs, from the scope created for that call.
        /// </summary>
        private readonly List<Func<IComponentContext, IUndoableOperationStep>> _stepResolvers = new List<Func<IComponentContext, IUndoableOperationStep>>();
        private readonly Guid _id = Guid.NewGuid();

        public UndoableOperation(ICurrentContext currentContext, ILockManager lockManager, Func<IComponentContext> componentContextFactory)
        {
            // Client and project are read once at construction; later changes to the current
            // context do not move this operation.
            this.ClientId = currentContext.ClientId;
            this.ProjectId = currentContext.ProjectId;
            this._lockManager = lockManager;
            this._componentContextFactory = componentContextFactory;
        }

        /// <summary>
        /// Gets the unique identifier for the operation.
        /// </summary>
        public Guid Id { get { return this._id; } }


        /// <summary>
        /// Gets the client with which the operation is associated
        /// </summary>
        public int ClientId { get; private set; }

        /// <summary>
        /// Gets the project with which the operation is associated
        /// </summary>
        public Guid ProjectId { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance has steps. 
        /// </summary>
        /// <value><c>true</c> if this instance has steps; otherwise, <c>false</c>.</value>
        public bool HasSteps { get { return this._stepResolvers.Any(); } }

        /// <summary>
        /// Gets or sets a value indicating whether reverse the undo order. 
        /// </summary>
        /// <value><c>true</c> if reverse the undo order; otherwise, <c>false</c>.</value>
        public bool ReverseUndoOrder { get; set; }

        /// <summary>
        /// Includes the specified state capturer.
        /// </summary>
        /// <param name="stateCapturer">The state capturer.</param>
        public void Include<T>(Action<T> stateCapturer) where T : IUndoableOperationStep
        {
            // The captured state is applied after resolution on every Undo, so calling Undo twice
            // resolves fresh steps and applies the same state again.
            this._stepResolvers.Add(componentContext =>
                                        {
                                            var step = componentContext.Resolve<T>();
                                            stateCapturer(step);
                                            return step;
                                        });
        }

        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public bool Undo()
        {
            // One scope is shared by all steps of a single Undo call; it is not disposed here, so
            // disposal depends on what the factory returns.
            var scope = this._componentContextFactory();
            // Reversed order runs the last included step first, e.g. steps A, B, C run as C, B, A.
            var steps = this.ReverseUndoOrder ? Enumerable.Reverse(this._stepResolvers) : this._stepResolvers;
            // All steps share one context built from the project's locks as they are when Undo
            // starts.
            var context = new UndoContext(this._lockManager.GetLocksForProject(this.ProjectId));
            var success = true;

            foreach (var stepResolver in steps)
            {
                var step = stepResolver(scope);

                // Short-circuits: after the first failed step the rest are still resolved but
                // never executed, and the result stays false.
                success = success && step.Execute(context);
            }

            return success;
        }

        /// <summary>
        /// Delegate constructor used internally by Autofac to instantiate an instance of the <see cref="UndoableOperation"/>
        /// </summary>
        /// <param name="componentContextFactory">The component context factory.</param>
        public delegate IUndoableOperation Factory(Func<IComponentContext> componentContextFactory);
    }
}
