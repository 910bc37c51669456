/*
 * Undoable add, delete, re-insert and attribute-update calls for the items of one matrix, each
 * sent to the matrices command service under a lock scope. Every OnExecute returns either an error
 * text built from the server's messages or a result holding the operation that reverses it, made
 * from what the server returned. Adds reverse into AddedMatrixItemsOperation, which deletes
 * through RemoveItems. A delete reverses into a re-insert of the server's re-insert models, and
 * that re-insert reverses into a delete of the same ids, so undo and redo can alternate any number
 * of times. Attribute updates reverse into another update that carries the original values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail.Operations
{
    /// <summary>
    /// Base of the undoable matrix item operations: they run against the matrices command service
    /// in the matrix detail view's lock scope.
    /// </summary>
    public abstract class MatrixItemReversibleOperation : ReversibleOperationBase
    {
        /// <summary>
        /// The lock scope goes to the base class. The service and matrix id are kept for the
        /// derived operations, and every reverse operation is built from the same three values.
        /// </summary>
        protected MatrixItemReversibleOperation(IMatricesCommandService matricesCommandService, Guid lockScope, Guid matrixId) : base(lockScope)
        {
            MatricesCommandService = matricesCommandService;
            MatrixId = matrixId;
        }

        protected IMatricesCommandService MatricesCommandService { get; }

        protected Guid MatrixId { get; }

        /// <summary>
        /// The server's error messages joined into one text, or null when the call succeeded.
        /// </summary>
        protected static string GetError(IEnumerable<ResponseMessage> errorMessages)
        {
            // Null input counts as no messages, and null, empty and whitespace-only texts are
            // dropped. Example: ["Name taken", " ", null] leaves one message, so the result is
            // "Name taken".
            var messages = errorMessages?.Select(m => m.ErrorMessage).Where(m => !string.IsNullOrWhiteSpace(m)).ToArray() ?? Array.Empty<string>();
            // An empty list yields null, which every caller here reads as success. Two or more
            // messages are joined on separate lines.
            return messages.Length == 0 ? null : string.Join(Environment.NewLine, messages);
        }

        /// <summary>
        /// Used by the add reversals: deletes the given items by running a delete operation and
        /// returns that operation's result, so the reverse of an undone add is a re-insert.
        /// </summary>
        protected ReversibleOperationResult RemoveItems(IEnumerable<Guid> matrixItemIds)
        {
            var ids = matrixItemIds.ToList();
            // Nothing to delete, for example when an add reported no new ids, so it stops without
            // calling the server.
            if (ids.Count == 0)
            {
                return ReversibleOperationResult.Stop;
            }

            // The nested delete runs with the same service, lock scope and matrix. Its result,
            // either an error or the re-insert reverse, is returned as this operation's own.
            return new RemoveMatrixItemsOperation(MatricesCommandService, LockScope, MatrixId, ids).Execute();
        }

        /// <summary>
        /// Deletes the items; its reverse puts them back from the server's re-insert models.
        /// </summary>
        private sealed class RemoveMatrixItemsOperation : MatrixItemReversibleOperation
        {
            private readonly List<Guid> _matrixItemIds;

            public RemoveMatrixItemsOperation(IMatricesCommandService matricesCommandService, Guid lockScope, Guid matrixId, List<Guid> matrixItemIds)
                : base(matricesCommandService, lockScope, matrixId)
            {
                _matrixItemIds = matrixItemIds;
            }

            public override ReversibleOperationResult OnExecute()
            {
                var response = MatricesCommandService.DeleteMatrixItems(new DeleteMatrixItemsRequest { MatrixId = MatrixId, MatrixItemIds = _matrixItemIds });
                // This response reports rejection through a success flag and a list of reasons
                // instead of ErrorMessages, so GetError is not used. A failed response gives an
                // error result even when it lists no reasons, because the joined text is then
                // empty rather than null.
                var error = response.Success ? null : string.Join(Environment.NewLine, response.ReasonsWhyDeleteWasRejected);
                if (error != null)
                {
                    return new ReversibleOperationResult(error);
                }

                // The server's re-insert models are what the reverse needs to restore the deleted
                // items.
                return new ReversibleOperationResult(new ReinsertMatrixItemsOperation(MatricesCommandService, LockScope, MatrixId, response.ReInsertModels));
            }
        }

        private sealed class ReinsertMatrixItemsOperation : MatrixItemReversibleOperation
        {
            private readonly List<MatrixItemReInsertModel> _reInsertModels;

            public ReinsertMatrixItemsOperation(IMatricesCommandService matricesCommandService, Guid lockScope, Guid matrixId, List<MatrixItemReInsertModel> reInsertModels)
                : base(matricesCommandService, lockScope, matrixId)
            {
                _reInsertModels = reInsertModels;
            }

            public override ReversibleOperationResult OnExecute()
            {
                // Sends the stored models back unchanged, so every later undo/redo cycle
                // re-inserts the same items.
                var response = MatricesCommandService.ReInsertMatrixItems(new ReinsertMatrixItemsRequest { MatrixId = MatrixId, MatrixItemsToReinsert = _reInsertModels });
                var error = GetError(response.ErrorMessages);
                if (error != null)
                {
                    return new ReversibleOperationResult(error);
                }

                // The reverse deletes by the ids held in the re-insert models, which are the items
                // just restored.
                return new ReversibleOperationResult(new RemoveMatrixItemsOperation(MatricesCommandService, LockScope, MatrixId, _reInsertModels.Select(GetId).ToList()));
            }
        }

        /// <summary>
        /// Method group the re-insert operation uses to map re-insert models to their ids.
        /// </summary>
        private static Guid GetId(MatrixItemReInsertModel model) => model.Id;
    }

    /// <summary>
    /// Adds one matrix item (from the add dialog); undo deletes it again.
    /// </summary>
    public class AddMatrixItemOperation : MatrixItemReversibleOperation
    {
        /// <summary>
        /// Both values are forwarded unchanged into the add request.
        /// </summary>
        private readonly AddMatrixItemDto _addDto;
        private readonly CostEstimateCalculationMode _estimateMode;

        public AddMatrixItemOperation(IMatricesCommandService matricesCommandService, Guid lockScope, Guid matrixId, AddMatrixItemDto addDto, CostEstimateCalculationMode estimateMode)
            : base(matricesCommandService, lockScope, matrixId)
        {
            _addDto = addDto;
            _estimateMode = estimateMode;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = MatricesCommandService.AddMatrixItem(new AddMatrixItemRequest
            {
                MatrixId = MatrixId,
                MatrixItemDto = _addDto,
                CostEstimateCalculationMode = _estimateMode
            });

            var error = GetError(response.ErrorMessages);
            if (error != null)
            {
                return new ReversibleOperationResult(error);
            }

            // The single new id is wrapped in an array so a single add reverses through the same
            // delete path as a bulk add.
            return new ReversibleOperationResult(new AddedMatrixItemsOperation(MatricesCommandService, LockScope, MatrixId, new[] { response.NewMatrixItemId }));
        }

        /// <summary>
        /// Its parameters are the constructor's without the command service, so the service is
        /// supplied where the factory is resolved.
        /// </summary>
        public delegate AddMatrixItemOperation Factory(Guid lockScope, Guid matrixId, AddMatrixItemDto addDto, CostEstimateCalculationMode estimateMode);
    }

    /// <summary>
    /// Adds a block of matrix items over vertical/horizontal ranges; undo deletes the new items.
    /// </summary>
    public class AddMatrixItemsOperation : MatrixItemReversibleOperation
    {
        private readonly AddBulkMatrixItemsDto _addDto;

        /// <summary>
        /// The matrix id is read from the DTO, so a null DTO fails here at construction.
        /// </summary>
        public AddMatrixItemsOperation(IMatricesCommandService matricesCommandService, Guid lockScope, AddBulkMatrixItemsDto addDto)
            : base(matricesCommandService, lockScope, addDto.MatrixId)
        {
            _addDto = addDto;
        }

        public override ReversibleOperationResult OnExecute()
        {
            // The bulk request carries the matrix id inside the DTO rather than as a separate
            // field.
            var response = MatricesCommandService.AddMatrixItems(new AddMatrixItemsRequest { AddMatrixItemDetails = _addDto });

            var error = GetError(response.ErrorMessages);
            if (error != null)
            {
                return new ReversibleOperationResult(error);
            }

            // Undo deletes exactly the ids the server reports as created. If it reports none,
            // RemoveItems stops.
            return new ReversibleOperationResult(new AddedMatrixItemsOperation(MatricesCommandService, LockScope, MatrixId, response.NewMatrixItemIds));
        }

        public delegate AddMatrixItemsOperation Factory(Guid lockScope, AddBulkMatrixItemsDto addDto);
    }

    /// <summary>
    /// The reverse of an add: deletes the added items (and so can be redone by re-inserting them).
    /// </summary>
    internal sealed class AddedMatrixItemsOperation : MatrixItemReversibleOperation
    {
        private readonly IReadOnlyCollection<Guid> _matrixItemIds;

        public AddedMatrixItemsOperation(IMatricesCommandService matricesCommandService, Guid lockScope, Guid matrixId, IReadOnlyCollection<Guid> matrixItemIds)
            : base(matricesCommandService, lockScope, matrixId)
        {
            _matrixItemIds = matrixItemIds;
        }

        /// <summary>
        /// Deleting the ids yields a re-insert as this operation's reverse, and that re-insert is
        /// how the add is redone.
        /// </summary>
        public override ReversibleOperationResult OnExecute() => RemoveItems(_matrixItemIds);
    }

    /// <summary>
    /// Updates matrix item names, templates and attribute values by location (paste into the
    /// matrix detail grid). Undo sends the original values the server returned.
    /// </summary>
    public class UpdateMatrixAttributeOperation : MatrixItemReversibleOperation
    {
        /// <summary>
        /// Builds the reverse operation, so the reverse gets the same service and factory wiring as
        /// this instance.
        /// </summary>
        private readonly Factory _factory;
        private readonly MatrixAttributeUpdateRequestDto[] _requests;
        /// <summary>
        /// Passed unchanged into every reverse, so the whole undo/redo chain keeps the same flag.
        /// </summary>
        private readonly bool _isUiOperation;

        public UpdateMatrixAttributeOperation(IMatricesCommandService matricesCommandService, Factory factory, Guid lockScope, Guid matrixId,
            MatrixAttributeUpdateRequestDto[] requests, bool isUiOperation)
            : base(matricesCommandService, lockScope, matrixId)
        {
            _factory = factory;
            _requests = requests;
            _isUiOperation = isUiOperation;
        }

        public override ReversibleOperationResult OnExecute()
        {
            // With no requests it stops without a server call.
            if (_requests == null || _requests.Length == 0)
            {
                return ReversibleOperationResult.Stop;
            }

            var response = MatricesCommandService.UpdateMatrixAttribute(new UpdateMatrixAttributeRequest { MatrixId = MatrixId, Requests = _requests.ToList() });

            var error = GetError(response.ErrorMessages);
            if (error != null)
            {
                return new ReversibleOperationResult(error);
            }

            // Each updated item becomes one undo request. It keeps the reported item name,
            // location and template name, puts the original name in ReplacementMatrixItemName and
            // puts the original attribute values in NewValues. Example: if attribute X was 5 and
            // the paste set 7, the undo sends 5 for X. When the server returns no original
            // attributes, an empty dictionary is sent.
            var undoRequests = response.UpdatedAttributeResponses.Select(r => new MatrixAttributeUpdateRequestDto
            {
                MatrixItemName = r.MatrixItemName,
                Location = r.Location,
                NewValues = r.OriginalAttributes ?? new Dictionary<Guid, decimal>(),
                ReplacementMatrixItemName = r.OriginalMatrixItemName,
                MatrixCostEstimateTemplateName = r.MatrixCostEstimateTemplateName
            }).ToArray();

            // The reverse is built through the factory, so undoing it builds yet another reverse
            // from that response.
            return new ReversibleOperationResult(_factory(LockScope, MatrixId, undoRequests, _isUiOperation));
        }

        public delegate UpdateMatrixAttributeOperation Factory(Guid lockScope, Guid matrixId, MatrixAttributeUpdateRequestDto[] requests, bool isUiOperation);
    }
}
