/*
 * Edits the items of one matrix in a project, working on the matrices loaded for writing through
 * the unit of work. Each public method loads the project's matrices, looks up the target matrix by
 * id in ItemsById and then finds items by name, by grid location (vertical and horizontal) or by
 * id. Changes are applied through the item's own setters, and each setter call gets the projectId.
 * Most validation failures are returned as ResponseMessage entries, not thrown. Renames go through
 * the TryUpdateName helper, and reference checks and facts go through DomainChecks and
 * DomainFacts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Domain.Checks.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Bases;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class MatrixItemUpdateDomainService : MatrixItemDomainServiceBase, IMatrixItemUpdateDomainService
    {
        private readonly IMatricesRepository _matricesRepository;


        /// <summary>
        /// The unit of work goes to the base class, which exposes it as UnitOfWork; every method
        /// passes it to GetForWrite so that changes are made on the writable copy.
        /// </summary>
        public MatrixItemUpdateDomainService(IUnitOfWork unitOfWork,
                                             IMatricesRepository matricesRepository) : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
        }


        public UpdateMatrixItemNameResponse UpdateName(Guid projectId, int clientId, Guid matrixId, string oldMatrixItemName, string newMatrixItemName)
        {
            var response = new UpdateMatrixItemNameResponse();
            // GetForWrite returns every matrix of the project, so the requested matrix is picked
            // out by id next, and an unknown id throws MatrixNotFoundException.
            var matrix = _matricesRepository.GetForWrite(projectId, UnitOfWork);
            
            if (!matrix.ItemsById.TryGetValue(matrixId, out var m))
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }
            
            // The old name must match exactly. SingleOrDefault throws if two items share that
            // name, and with no match, matrixItem stays null and is passed to TryUpdateName as is.
            var matrixItem = m.MatrixItemList.Items.SingleOrDefault(mi => mi.MatrixItemName == oldMatrixItemName);

            // A rename that is refused does not throw. Its message is added to the response, so a
            // response with no error messages means the rename succeeded.
            if (!TryUpdateName(projectId, clientId, m, matrixItem, newMatrixItemName, out var errorMessage))
            {
                response.ErrorMessages.Add(new ResponseMessage { ErrorMessage = errorMessage });
            }


            return response;
        }

        /// <summary>
        /// The checks run in a fixed order: a conflict at the target cell first, then whether an
        /// item exists at the source cell, then references. Only if all pass is the vertical
        /// changed. Example: moving the item at (2,3) to vertical 5 is refused if any item already
        /// sits at (5,3).
        /// </summary>
        public UpdateMatrixItemVerticalResponse UpdateVertical(Guid projectId, int clientId, Guid matrixId, MatrixItemLocation location, int newVertical)
        {
            var matrix = _matricesRepository.GetForWrite(projectId, UnitOfWork);
            
            if (!matrix.ItemsById.TryGetValue(matrixId, out var matrixEntity))
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            var response = new UpdateMatrixItemVerticalResponse();

            // - If the application wants to change the vertical location, check for one at the proposed vertical and the 
            //       existing horizontal; if one exists, we're going to vomit with
            //       { ErrorMessage: A Matrix Item at the proposed vertical location already exists. }.
            if (matrixEntity.MatrixItemList.Items.Any(mi => mi.Location.Vertical == newVertical
                                                    && mi.Location.Horizontal == location.Horizontal))
            {
                var message = new ResponseMessage { ErrorMessage = "A Matrix Item at the proposed vertical location already exists." };
                response.ErrorMessages = new List<ResponseMessage> { message };
                return response;
            }
            
            // SingleOrDefault throws if two items share the source cell. Zero matches gives null,
            // which is handled below.
            var matrixItem = matrixEntity.MatrixItemList.Items.SingleOrDefault(mi => mi.Location.Vertical == location.Vertical 
                                                                    && mi.Location.Horizontal == location.Horizontal);
            
            
            //       If one is not found at the existing vertical and horizontal location, we're going to vomit
            //       with a message that looks like
            //       { ErrorMessage: A Matrix Item does not exist at the original location. }.
            if (matrixItem == null)
            {
                var message = new ResponseMessage
                              {
                                  ErrorMessage = "A Matrix Item does not exist at the original location."
                              };
                response.ErrorMessages = new List<ResponseMessage> { message };
                return response;
            }
            
            
            // check for references
            var areBeingReferencedCheck = new AreBeingReferencedCheck(projectId, matrixEntity.Name, new[] { matrixItem });
            DomainChecks.Check(areBeingReferencedCheck);

            // A referenced item is not moved. A MatrixItemVerticalChanged fact carrying the item's
            // current, unchanged vertical is raised instead, and a generic failure message is
            // returned.
            if (areBeingReferencedCheck.MatrixItemsBeingReferenced.Any())
            {
                // Raise matrix item vertical changed fact
                DomainFacts.Raise(new MatrixItemVerticalChanged(projectId, clientId, matrixEntity.Id, matrixItem.Id, matrixItem.Location.Vertical));
                
                var message = new ResponseMessage { ErrorMessage = "The update failed." };
                response.ErrorMessages = new List<ResponseMessage> { message };

                return response;
            }
            

            // no conflict found - safe to update              
            matrixItem.SetVertical(projectId, newVertical);

            return response;
        }

        /// <summary>
        /// Mirrors UpdateVertical on the other axis, with the same check order and messages. The
        /// conflict cell here is the existing vertical combined with newHorizontal.
        /// </summary>
        public UpdateMatrixItemHorizontalResponse UpdateHorizontal(Guid projectId, int clientId, Guid matrixId, MatrixItemLocation location, int newHorizontal)
        {
            var matrix = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            if (!matrix.ItemsById.TryGetValue(matrixId, out var matrixEntity))
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            var response = new UpdateMatrixItemHorizontalResponse();

            // If the application wants to change the horizontal location, check for one at the exiting vertical and the
            //      proposed horizontal; if one exists, we're going to vomit with a message that looks like
            //      { ErrorMessage: A Matrix Item at the proposed horizontal location already exists. }.
            if (matrixEntity.MatrixItemList.Items.Any(mi => mi.Location.Vertical == location.Vertical 
                                                    && mi.Location.Horizontal == newHorizontal))
            {
                var message = new ResponseMessage { ErrorMessage = "A Matrix Item at the proposed horizontal location already exists."};
                response.ErrorMessages = new List<ResponseMessage> { message };

                return response;
            }


            var matrixItem = matrixEntity.MatrixItemList.Items.SingleOrDefault(mi => mi.Location.Vertical == location.Vertical &&
                                                                    mi.Location.Horizontal == location.Horizontal);
            

            // If one is not found at the existing vertical and horizontal location, we're going to vomit with a
            //       message that looks like
            //       { ErrorMessage: A Matrix Item does not exist at the original location. }.
            if (matrixItem == null)
            {
                var message = new ResponseMessage { ErrorMessage = "A Matrix Item does not exist at the original location."};
                response.ErrorMessages = new List<ResponseMessage> { message };

                return response;
            }
            
            
            // check for references
            var areBeingReferencedCheck = new AreBeingReferencedCheck(projectId, matrixEntity.Name, new[] { matrixItem });
            DomainChecks.Check(areBeingReferencedCheck);

            // For a referenced item, a MatrixItemHorizontalChanged fact carrying the current
            // horizontal is raised, and the location stays as it was.
            if (areBeingReferencedCheck.MatrixItemsBeingReferenced.Any())
            {
                // Raise matrix item horizontal changed fact
                DomainFacts.Raise(new MatrixItemHorizontalChanged(projectId, clientId, matrixEntity.Id, matrixItem.Id, matrixItem.Location.Horizontal));
                
                var message = new ResponseMessage { ErrorMessage = "The update failed." };
                response.ErrorMessages = new List<ResponseMessage> { message };

                return response;
            }
         

            // no conflict found - safe to update
            matrixItem.SetHorizontal(projectId, newHorizontal);

            return response;
        }

        /// <summary>
        /// Each request names a cell and a template id. The item in that cell is switched to the
        /// template, and the response lists each item's template id as it was before the switch.
        /// </summary>
        public UpdateMatrixItemCostEstimateTemplateResponse UpdateCostEstimateTemplate(Guid projectId, Guid matrixId,
            List<UpdateMatrixCostEstimateTemplateDto> updateRequests)
        {
            var updatedRequests = new List<UpdateMatrixCostEstimateTemplateDto>();
            
            var matrix = _matricesRepository.GetForWrite(projectId, UnitOfWork);
            if (!matrix.ItemsById.TryGetValue(matrixId, out var matrixEntity))
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }
            
            foreach (var updateRequest in updateRequests)
            {
                // Items are found by grid location only. SingleOrDefault throws if two items share
                // a cell.
                var matrixItem = matrixEntity.MatrixItemList.Items.SingleOrDefault(mi => mi.Location.Vertical == updateRequest.Location.Vertical
                                                                                         && mi.Location.Horizontal == updateRequest.Location.Horizontal);
                // A cell with no item ends the whole call with null instead of a response. Items
                // handled in earlier iterations keep their new template ids, because this method
                // does nothing to undo them.
                if (matrixItem == null) return null;


                // This is recorded before SetCostEstimateTemplateId runs, so TemplateId holds the
                // previous template id. Example: an item moved from template A to B is reported
                // with A.
                updatedRequests.Add(new UpdateMatrixCostEstimateTemplateDto
                {
                    Location = new MatrixItemLocation(matrixItem.Location.Vertical, matrixItem.Location.Horizontal),
                    TemplateId = matrixItem.MatrixCostEstimateTemplateId
                });

                // GetTemplate is called with true here. UpdateAttributeValue calls it with false
                // and then tests for null.
                var newTemplate = matrixEntity.GetTemplate(updateRequest.TemplateId, true);
                matrixItem.SetCostEstimateTemplateId(projectId, newTemplate.Id);
            }

            var updateMatrixItemCostEstimateTemplateResponse = new UpdateMatrixItemCostEstimateTemplateResponse
                                                               {
                                                                   UpdatedCostEstimateTemplates = updatedRequests.ToList()
                                                               };

            return updateMatrixItemCostEstimateTemplateResponse;
        }

        /// <summary>
        /// Each request finds one item, optionally renames it, checks its templates, records the
        /// old attribute values for audit, writes the new values and then applies any template
        /// change. Requests for items that cannot be found are skipped without a message.
        /// </summary>
        public UpdateMatrixAttributeResponse UpdateAttributeValue(Guid projectId, int clientId, Guid matrixId, List<MatrixAttributeUpdateRequestDto> updateRequests)
        {
            var response = new UpdateMatrixAttributeResponse();
            var matrix = _matricesRepository.GetForWrite(projectId, UnitOfWork);
            if (!matrix.ItemsById.TryGetValue(matrixId, out var m))
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            var updateResponse = new List<MatrixAttributeUpdateResponseDto>();

            foreach (var updateRequest in updateRequests)
            {
                // A non-blank MatrixItemName takes priority over Location. FirstOrDefault takes
                // the first match, so duplicate names or cells do not throw here.
                var matrixItem = !string.IsNullOrWhiteSpace(updateRequest.MatrixItemName)
                    ? m.MatrixItemList.Items.FirstOrDefault(i => i.MatrixItemName == updateRequest.MatrixItemName)
                    : m.MatrixItemList.Items.FirstOrDefault(i => i.Location.Vertical == updateRequest.Location.Vertical && i.Location.Horizontal == updateRequest.Location.Horizontal);

                if (matrixItem == null) continue;

                // The name is captured before any rename, so the audit entry can report what the
                // item was called before this request.
                var existingMatrixItemName = matrixItem.MatrixItemName;

                // The rename is tried only when a non-blank replacement name differs from the
                // current name. If it fails, the message is recorded and the rest of this request,
                // including its attribute values, is skipped.
                if (!string.IsNullOrWhiteSpace(updateRequest.ReplacementMatrixItemName) && updateRequest.ReplacementMatrixItemName != existingMatrixItemName && !TryUpdateName(projectId, clientId, m, matrixItem, updateRequest.ReplacementMatrixItemName, out var errorMessage))
                {
                    response.ErrorMessages.Add(new ResponseMessage { ErrorMessage = errorMessage });
                    continue;
                }

                // This is not clean but it provides audit. In order to be able to audit what changed, we need ot have the original values.
                var oldValuesDictionary = matrixItem.GetAttributes()
                                                    .Where(item => updateRequest.NewValues.Keys.Contains(item.Key))
                                                    .ToDictionary(item => item.Key, item => item.Value);

                // Despite the variable name, this holds the item's template id, which is looked up
                // with false and null-checked below.
                var matrixCostEstimateTemplateName = matrixItem.MatrixCostEstimateTemplateId;
                var matrixCostEstimateTemplate = m.GetTemplate(matrixCostEstimateTemplateName, false);
               
                if (matrixCostEstimateTemplate == null)
                {
                    response.ErrorMessages.Add(new ResponseMessage { ErrorMessage = $"Existing Matrix Item Cost Estimate Template not found ({matrixItem.MatrixCostEstimateTemplateId})." });
                    continue;
                }
                
                // A blank requested template name skips this check. A non-blank name must resolve
                // in this matrix, or the request is skipped with a message.
                if(updateRequest.MatrixCostEstimateTemplateName.IsNotNullOrWhiteSpace() && GetMatrixCostEstimateTemplate(m, updateRequest.MatrixCostEstimateTemplateName) == null)
                {
                    response.ErrorMessages.Add(new ResponseMessage { ErrorMessage = $"Updated Matrix Item Cost Estimate Template not found ({updateRequest.MatrixCostEstimateTemplateName})." });
                    continue;
                }

                // The audit entry is added before any value is written. ReplacementMatrixItemName
                // may be blank when no rename was asked for, while existingMatrixItemName keeps
                // the name the item had before.
                updateResponse.Add(new MatrixAttributeUpdateResponseDto(updateRequest.ReplacementMatrixItemName, new MatrixItemLocation(matrixItem.Location.Vertical, matrixItem.Location.Horizontal), matrixCostEstimateTemplate.Name, oldValuesDictionary, existingMatrixItemName));

                foreach (var newValue in updateRequest.NewValues)
                {
                    // If the attribute value was an output then we need to error back. We cannot set the value of an output type attribute.
                    var dbAttributeValue = m.MatrixAttributeList.Items.First(a => a.Id == newValue.Key).AttributeType;
                    if (dbAttributeValue == MatrixAttributeType.Output)
                    {
                        // An Output attribute aborts the whole call with an exception instead of a
                        // response message. Values already set for earlier attributes and earlier
                        // requests are not undone by this method.
                        throw new ExpertEstimationException($"Cannot set value on an Output Matrix Attribute.");
                    }

                    matrixItem.SetAttributeValue(projectId, matrixId, newValue.Key, newValue.Value, false);
                }

                // This runs for every request that reaches this point, even when
                // MatrixCostEstimateTemplateName is blank.
                UpdateCostEstimateTemplate(projectId, m, updateRequest.MatrixCostEstimateTemplateName, matrixItem);
            }

            response.UpdatedAttributeResponses = updateResponse.ToList();
            return response;
        }

        /// <summary>
        /// The project and client come from the request context. Items are found by id, and each
        /// flag set in Fields is applied on its own. Unlike UpdateVertical and UpdateHorizontal, no
        /// conflict or reference checks are made before the setters run.
        /// </summary>
        public UpdateMatrixItemFieldsResponse UpdateFields(RequestBase<UpdateMatrixItemFieldsRequest> request)
        {
            var response = new UpdateMatrixItemFieldsResponse();
            var projectId = request.CurrentContext.ProjectId;
            var clientId = request.CurrentContext.ClientId;
            
            var matrixId = request.Request.MatrixId;
            var matrixFieldRequests = request.Request.Requests;
            var matrix = _matricesRepository.GetForWrite(projectId, UnitOfWork);
           
            if (!matrix.ItemsById.TryGetValue(matrixId, out var m))
            {
                // An unknown matrix id is reported as an error message with a new Guid, not with
                // MatrixNotFoundException as the other methods do.
                response.ErrorMessages.Add(new ResponseMessage(Guid.NewGuid(),$"Matrix with Id:{matrixId} not found"));
                return response;
            }
            
            foreach (var req in matrixFieldRequests)
            {
                var matrixItem = m.MatrixItemList.Items.FirstOrDefault(i => i.Id == req.MatrixItemId);
                if (matrixItem == null)
                {
                    // An unknown item id is reported, and processing moves on to the next request.
                    response.ErrorMessages.Add(new ResponseMessage(Guid.NewGuid(),$"Matrix '{m.Name}' does not contain an item with Id {req.MatrixItemId}."));
                    continue;
                }
                
                var fields = req.Fields;
                
                // if wanted to update the matrix item name
                if (fields.HasFlag(MatrixItemFields.MatrixItemName) && 
                    !TryUpdateName(projectId, clientId, m, matrixItem, req.MatrixItemName, out var errorMessage))
                {
                    response.ErrorMessages.Add(new ResponseMessage { ErrorMessage = errorMessage });
                }
                
                // if wanted to update horizontal
                if (fields.HasFlag(MatrixItemFields.Horizontal))
                {
                    // The setter is called directly, so it may place the item on a cell that
                    // another item already occupies.
                    matrixItem.SetHorizontal(projectId, req.Horizontal);
                }

                // if wanted to update vertical
                if (fields.HasFlag(MatrixItemFields.Vertical))
                {
                    matrixItem.SetVertical(projectId, req.Vertical);
                }
            }

            return response;
        }

        
    }
}
