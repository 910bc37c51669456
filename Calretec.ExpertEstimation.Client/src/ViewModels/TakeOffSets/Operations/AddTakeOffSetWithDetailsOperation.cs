/*
 * Creates a TakeOff set with a name, description, reference and attributes, asks the client to
 * open it once loaded, and returns a remove operation for the new id as its undo. The server call
 * comes first, because both the published message and the inverse need the id it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOffSets;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations
{
    public class AddTakeOffSetWithDetailsOperation : ReversibleTakeOffSetOperation
    {
        private readonly RemoveTakeOffSetsOperation.Factory _removeOperationFactory;
        private readonly string _name;
        private readonly string _description;
        private readonly string _reference;
        /// <summary>
        /// Copied into a list at execution time, so a null array makes ToList throw
        /// ArgumentNullException.
        /// </summary>
        private readonly string[] _attributes;

        public AddTakeOffSetWithDetailsOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            RemoveTakeOffSetsOperation.Factory removeOperationFactory,
            ITakeOffSetCommandService takeOffSetCommandService,
            Guid lockScope,
            string name,
            string description,
            string reference,
            string[] attributes) : base(takeOffSetCommandService, clientEventBroker, lockManager, lockScope)
        {
            _removeOperationFactory = removeOperationFactory;
            _name = name;
            _description = description;
            _reference = reference;
            _attributes = attributes;
        }

        /// <summary>
        /// No lock is taken, because the set does not exist until the server creates it.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => new Guid[0];

        protected override IReversibleOperation ExecuteWithLocks()
        {
            var response = TakeOffSetCommandService.AddTakeOffSetWithDetails(
                new CreateTakeOffSetRequest
                {
                    Name = _name,
                    Description = _description,
                    Reference = _reference,
                    Attributes = _attributes.ToList()
                });

            // The message carries the lock scope and the new id, and it is published before the
            // undo is built and returned.
            ClientEventBroker.PublishClientMessage(new OpenCreatedTakeOffSetWhenLoadedScopedClientMessage(LockScope, response.NewTakeOffSet.Id));
            // The returned remove operation yields a re-insert as its own inverse, so a redo
            // re-inserts the removed set rather than running this operation again and publishing
            // the open message.
            return _removeOperationFactory(LockScope, new[] { response.NewTakeOffSet.Id });
        }

        /// <summary>
        /// The details passed here are kept unchanged and sent to the server on every execution of
        /// this instance.
        /// </summary>
        public delegate AddTakeOffSetWithDetailsOperation Factory(Guid lockScope, string name, string description, string reference,
            string[] attributes);
    }
}
