/*
 * Changes the name, description, unit and default quantity of matrix items in a project's matrices
 * aggregate, with each field taking its own list of requests keyed by item id. UpdateFields runs
 * the four updates in that order and merges their failures into one map of item id to messages.
 * Each update loads the aggregate for writing through the repository with the service's unit of
 * work. An unknown item id throws MatrixNotFoundException, which ends the whole call, leaving
 * earlier requests already applied to the loaded aggregate. A name is left unchanged when any of
 * the item's child items are referenced elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Exceptions.Matrices;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class MatrixUpdateDomainService : DomainServiceThatWritesAggregates, IMatrixUpdateDomainService
    {
        private readonly IMatricesRepository _matricesRepository;

        public MatrixUpdateDomainService(IUnitOfWork unitOfWork,
                                                 IMatricesRepository matricesRepository)
            : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
        }

        /// <summary>
        /// An exception in an earlier update stops the later ones. For example, a missing id in the
        /// name requests means no description is changed.
        /// </summary>
        public UpdateMatrixFieldsResponse UpdateFields(RequestBase<UpdateMatrixFieldsRequest> req)
        {
            var request = req.Request;
            var projectId = req.CurrentContext.ProjectId;
            var clientId = req.CurrentContext.ClientId;
            var response = new UpdateMatrixFieldsResponse();

            var updateNameResponse = UpdateName(projectId, clientId, request.NameRequests);

            var updateDescriptionResponse = UpdateDescription(projectId, request.DescriptionRequests);

            var updateUnitResponse = UpdateUnit(projectId, request.UnitRequests);

            var updateDefaultQuantityResponse = UpdateDefaultQuantity(projectId, request.DefaultQuantityRequests);

            var listFailedUpdatedItems = new Dictionary<Guid, List<string>>();
            MergeResults(listFailedUpdatedItems, updateNameResponse.FailedUpdatedItems);
            // ToDictionary throws if two error messages share an Id, so each response may carry at
            // most one message per item.
            MergeResults(listFailedUpdatedItems, updateDescriptionResponse.ErrorMessages.ToDictionary(k => k.Id, v => new[] { v.ErrorMessage }));
            MergeResults(listFailedUpdatedItems, updateUnitResponse.ErrorMessages.ToDictionary(k => k.Id, v => new[] { v.ErrorMessage }));
            MergeResults(listFailedUpdatedItems, updateDefaultQuantityResponse.ErrorMessages.ToDictionary(k => k.Id, v => new[] { v.ErrorMessage }));
            // For example, a name failure and a unit error for the same item id end up as one
            // entry holding two messages.
            response.FailedUpdatedItems = listFailedUpdatedItems.ToDictionary(k => k.Key, v => v.Value.ToArray());

            return response;
        }

        public UpdateNameResponse UpdateName(Guid projectId, int clientId, List<UpdateMatrixNameRequestDto> requests)
        {
            // Requests are applied in list order against this single loaded aggregate.
            var matrix = _matricesRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateNameResponse();

            foreach (var request in requests)
            {
                if (!matrix.ItemsById.TryGetValue(request.Id, out var matrixItem))
                {
                    throw new MatrixNotFoundException(projectId, request.Id);
                }

                var matrixTemplateArray = matrixItem.MatrixItemList.Items.ToArray();
                // The check is built from the item's current name and a snapshot array of its
                // child items, and its results are read only after DomainChecks has run it.
                var matrixTemplatesReferencedCheck = new AreBeingReferencedCheck(projectId, matrixItem.Name, matrixTemplateArray);

                DomainChecks.Check(matrixTemplatesReferencedCheck);

                // If any child item is referenced, the rename is skipped and a failure message
                // listing the check results is recorded. MatrixNameChanged is then raised for the
                // item with its name unchanged.
                if (matrixTemplatesReferencedCheck.MatrixItemsBeingReferenced.Any())
                {
                    // Dictionary.Add throws if the same item id fails twice within one request
                    // list.
                    response.FailedUpdatedItems.Add(request.Id, new[] {"Matrix '" + matrixItem.Name + "' could not deleted because one or more of its items are being referenced by the following:\n" + string.Join("\n", matrixTemplatesReferencedCheck.CheckResults)});
                    DomainFacts.Raise(new MatrixNameChanged(projectId, clientId, matrixItem));
                }
                else
                {
                    // The rename itself goes through the aggregate rather than the item, unlike
                    // the setters used by the other updates.
                    matrix.ChangeMatrixName(projectId, request.Id, request.Name);
                }
            }

            return response;
        }

        public UpdateDescriptionResponse UpdateDescription(Guid projectId, List<UpdateMatrixDescriptionRequestDto> requests)
        {
            var matrix = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            foreach (var request in requests)
            {
                if (!matrix.ItemsById.TryGetValue(request.Id, out var matrixItem))
                {
                    throw new MatrixNotFoundException(projectId, request.Id);
                }

                matrixItem.SetDescription(projectId, request.Description);
            }

            // A new response is returned with no error messages added here; failures surface only
            // as exceptions.
            return new UpdateDescriptionResponse();
        }

        public UpdateUnitResponse UpdateUnit(Guid projectId, List<UpdateMatrixUnitRequestDto> requests)
        {
            var matrix = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            foreach (var request in requests)
            {
                if (!matrix.ItemsById.TryGetValue(request.Id, out var matrixItem))
                {
                    throw new MatrixNotFoundException(projectId, request.Id);
                }

                matrixItem.SetUnit(projectId, request.Unit);
            }

            return new UpdateUnitResponse();
        }

        public UpdateDefaultQuantityResponse UpdateDefaultQuantity(Guid projectId, List<UpdateMatrixDefaultQuantityRequestDto> requests)
        {
            var matrix = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            foreach (var request in requests)
            {
                if (!matrix.ItemsById.TryGetValue(request.Id, out var matrixItem))
                {
                    throw new MatrixNotFoundException(projectId, request.Id);
                }

                matrixItem.SetDefaultQuantity(projectId, request.DefaultQuantity);
            }

            return new UpdateDefaultQuantityResponse();
        }

        /// <summary>
        /// Appends to an existing id's list, or copies the array into a new list so that later
        /// appends never write into the source arrays.
        /// </summary>
        private void MergeResults(Dictionary<Guid, List<string>> results, Dictionary<Guid, string[]> resultsToMerge)
        {
            foreach (var other in resultsToMerge)
            {
                if (results.ContainsKey(other.Key))
                {
                    results[other.Key].AddRange(other.Value);
                }
                else
                {
                    results[other.Key] = other.Value.ToList();
                }
            }
        }
    }
}
