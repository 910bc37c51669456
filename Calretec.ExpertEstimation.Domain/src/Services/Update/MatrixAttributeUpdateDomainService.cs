using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Exceptions.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;
using JetBrains.Annotations;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Implements <see cref="IMatrixAttributeUpdateDomainService"/>
    /// </summary>
    public class MatrixAttributeUpdateDomainService : DomainServiceThatWritesAggregates, IMatrixAttributeUpdateDomainService
    {
        readonly IMatricesRepository _matricesRepository;

        /// <summary>
        /// Initializes a new instance of <see cref="MatrixAttributeUpdateDomainService"/> using the specified parameters
        /// </summary>
        /// <param name="matricesRepository">The <see cref="IMatricesRepository"/> that will be used to read/write Matrices as necessary</param>
        /// <param name="unitOfWork">The <see cref="IUnitOfWork"/> implementation that reads/writes Matrices</param>
        public MatrixAttributeUpdateDomainService([NotNull] IMatricesRepository matricesRepository, [NotNull] IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
        }

        #region Implementation of IMatrixAttributeUpdateDomainService
        /// <summary>
        /// Updates the specified matrix's attributes
        /// </summary>
        /// <param name="projectId">The unique identifier of the Project to which the <paramref name="matrixAttributesList"/> relate</param>
        /// <param name="matrixAttributesList">The <see cref="MatrixAttributeMetadataListDto"/> that defines the metadata information to be added/updated</param>
        /// <returns>Returns an instance of <see cref="SaveResponse"/> that describes the resulting matrix attributes changes</returns>
        /// <exception cref="MatrixNotFoundException">Thrown if the matrix referenced by <paramref name="matrixAttributesList"/> does not exist in the system</exception>
        public SaveResponse Update(Guid projectId, MatrixAttributeMetadataListDto matrixAttributesList)
        {
            SaveResponse response = new SaveResponse();

            // Loads the project's matrices for writing within this unit of work, so the changes
            // below are written when that unit of work is saved.
            if (!_matricesRepository.GetForWrite(projectId, UnitOfWork).ItemsById.TryGetValue(matrixAttributesList.MatrixId, out IMatrix matrix))
            {
                throw new MatrixNotFoundException(projectId, matrixAttributesList.MatrixId);
            }

            // The attribute list is copied into an array first, so the add and remove calls below
            // do not change the collection being worked from.
            MatrixAttribute[] existingAttributes = matrix.MatrixAttributeList.Items.ToArray();
            // Keys are attribute names, so matching is by name, not by Id. ToDictionary throws on
            // a duplicate incoming name, and that happens before anything is changed.
            Dictionary<string, MatrixAttributeMetadataDto> incomingAttributesLookup = matrixAttributesList.MatrixAttributes.ToDictionary(a => a.Name);
            MatrixAttributeMetadataDto[] attributesToAdd = matrixAttributesList.MatrixAttributes
                                                                                .Where(a => existingAttributes.None(ea => ea.Name == a.Name))
                                                                                .ToArray();

            // Existing attributes whose names are missing from the incoming list are removed. An
            // empty incoming list therefore marks every existing attribute for removal.
            MatrixAttribute[] attributesToRemove = existingAttributes.Where(ea => !incomingAttributesLookup.ContainsKey(ea.Name))
                                                                     .ToArray();

            // This runs before any add, remove or update. If another matrix still references an
            // attribute marked for removal, the whole request is rejected and the matrix stays as
            // it was.
            if (!IsRemovedAllowed(projectId, matrix.Name, attributesToRemove, response))
            {
                return response;
            }

            // These are computed from the snapshot taken before the add, so attributes added by
            // this call are never updated in the same pass.
            MatrixAttribute[] attributesToUpdate = existingAttributes.Where(ea => incomingAttributesLookup.ContainsKey(ea.Name))
                                                                     .ToArray();

            matrix.AddAttributes(projectId, attributesToAdd);
            matrix.RemoveAttributes(projectId, attributesToRemove);

            foreach (MatrixAttribute existingAttribute in attributesToUpdate)
            {
                MatrixAttributeMetadataDto newAttribute = incomingAttributesLookup[existingAttribute.Name];

                // Since the match is by name, setting the same name again leaves the name as it
                // was. Only the description, sort order and type can actually change here.
                existingAttribute.SetName(projectId, newAttribute.Name);
                existingAttribute.SetDescription(projectId, newAttribute.Description);
                existingAttribute.SetSortOrder(projectId, newAttribute.SortOrder);
                if (existingAttribute.AttributeType != newAttribute.AttributeType)
                {
                    Guid attributeId = existingAttribute.Id;

                    // Only the changed attribute's value is reset on every item, before the new
                    // type is applied, so no item keeps a value stored under the old type.
                    matrix.MatrixItemList.Items.ForEach(item => { item.SetAttributeValue(projectId, matrix.Id, attributeId, 0, true); });
                }

                existingAttribute.SetAttributeType(projectId, newAttribute.AttributeType);
            }

            return response;
        }
        #endregion // Implementation of IMatrixAttributeUpdateDomainService

        #region Helper Methods
        /// <summary>
        /// Determines whether the specified <paramref name="attributesToRemove"/> may be removed from the <paramref name="matrixName"/>.<br/>
        /// If it is not allowed, then the response will reference the matrices that prevent them from being removed 
        /// </summary>
        /// <param name="projectId">The unique identifier of the Project to which the matrix and its attributes belong</param>
        /// <param name="matrixName">The name of the matrix from which the specified <paramref name="attributesToRemove"/> will be removed</param>
        /// <param name="attributesToRemove">The list of <see cref="MatrixAttribute"/> instances that will potentially be removed</param>
        /// <param name="response">The instance of <see cref="SaveResponse"/> that receives a description of why the save was rejected</param>
        /// <returns>Returns <c>true</c> if the attributes are allowed to be removed, otherwise <c>false</c></returns>
        bool IsRemovedAllowed(Guid projectId, string matrixName, MatrixAttribute[] attributesToRemove, SaveResponse response)
        {
            AreBeingReferencedCheck isReferencedCheck = new AreBeingReferencedCheck(projectId, matrixName, attributesToRemove.Select(a => a.Name).ToArray());

            if (attributesToRemove.Any())
            {
                DomainChecks.Check(isReferencedCheck);

                // Only filled in when there is something to remove; otherwise the response keeps
                // its default reasons.
                response.ReasonsWhySaveWasRejected = isReferencedCheck.ReferenceDescriptions;
            }

            // The result is true when no other matrix references the attributes. With nothing to
            // remove the check never runs, so the descriptions stay as the check was created and
            // removal is allowed.
            return !isReferencedCheck.ReferenceDescriptions.Any();
        }
        #endregion // Helper Methods
    }
}
