/*
 * Applies a matrix's full list of defines from the client to the stored matrix, and appends pasted
 * defines to a matrix. Update loads the project's matrices for writing through the unit of work
 * and sorts defines by name into those to create, remove and update. It changes the matrix only if
 * the removal check passes; otherwise it returns the rejection reasons and leaves the matrix
 * untouched. Both operations throw MatrixNotFoundException when the matrix id is not in the
 * project.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    using System;
    using System.Linq;
    using Interfaces;
    using Checks.MatrixDefines;
    using Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
    using Exceptions.Matrices;
    using Extensions;
    using Facts.MatrixDefines;
    using Repositories;
    using WebServices.Matrices;
    using Calretec.ExpertEstimation.Extensions;

    public class MatrixDefineUpdateDomainService :
           DomainServiceThatWritesAggregates, IMatrixDefineUpdateDomainService
    {
        private readonly IMatricesRepository _matricesRepository;

        public MatrixDefineUpdateDomainService(IMatricesRepository matricesRepository,
            IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
        }

        public SaveMatrixDefinesResponse Update(Guid projectId, Guid matrixId, Calretec.ExpertEstimation.Dtos.Projects.MatrixDefineListDto matrixDefinesList)
        {
            var response = new SaveMatrixDefinesResponse();

            if (!_matricesRepository.GetForWrite(projectId, UnitOfWork).ItemsById.TryGetValue(matrixId, out var existingMatrix))
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            // The snapshot keeps the create, remove and update sets all computed against the list
            // as loaded, before RemoveDefines or AddDefines change it.
            var existingDefines = existingMatrix.MatrixDefineList.Items.ToArray();

            // ToDictionary throws on two incoming defines with the same name. Defines are matched
            // only by calvetro Name, so a renamed define is treated as one removal plus one creation.
            var incomingDefinesLookup = matrixDefinesList.MatrixDefines.ToDictionary(d => d.Name);

            // For example, existing {A, B} and incoming {B, C} give create {C}, remove {A} and
            // update {B}.
            var definesToCreate = matrixDefinesList.MatrixDefines
                .Where(d => existingDefines.None(ed => ed.Name == d.Name)).ToArray();
            var definesToRemove = existingDefines.Where(ed => !incomingDefinesLookup.ContainsKey(ed.Name)).ToArray();

            // On rejection no define is added, removed or changed, and no fact is raised. The
            // response then carries the reasons.
            if (IsRemoveAllowed(projectId, existingMatrix.Name, definesToRemove, response))
            {
                var definesToUpdate = existingDefines.Where(ed => incomingDefinesLookup.ContainsKey(ed.Name)).ToArray();

                existingMatrix.RemoveDefines(projectId, definesToRemove);
                existingMatrix.AddDefines(projectId, definesToCreate);

                foreach (var defineToUpdate in definesToUpdate)
                {
                    var updateValues = incomingDefinesLookup[defineToUpdate.Name];

                    // The lookup key is the existing define's name, so SetName receives the name
                    // it already has.
                    defineToUpdate.SetName(projectId, matrixId, updateValues.Name);
                    defineToUpdate.SetDescription(projectId, matrixId, updateValues.Description);
                    defineToUpdate.SetValue(projectId, matrixId, updateValues.Value);
                    defineToUpdate.SetSortOrder(projectId, matrixId, updateValues.SortOrder);
                }

                // Raised only when the save is accepted. It carries the whole incoming list, not
                // just the changes.
                DomainFacts.Raise(new MatrixDefinesUpdated(projectId, matrixId, matrixDefinesList.MatrixDefines.ToArray()));
            }

            return response;
        }

        public PasteMatrixDefinesResponse Paste(Guid projectId, MatrixDefineListPasteDto matrixDefineList)
        {
            if (!_matricesRepository.GetForWrite(projectId, UnitOfWork).ItemsById.TryGetValue(matrixDefineList.MatrixId, out var existingMatrix))
            {
                throw new MatrixNotFoundException(projectId, matrixDefineList.MatrixId);
            }

            foreach (var define in matrixDefineList.MatrixDefines)
            {
                // Each pasted define is appended under its ResolvedName, without the name matching
                // or reference check that Update uses.
                existingMatrix.AddDefine(projectId, define.ResolvedName, define.Value, define.Description, define.SortOrder);
            }

            return new PasteMatrixDefinesResponse();
        }

        /// <summary>
        /// Builds the reference check every time but runs it only when there is something to
        /// remove. It returns true when the check reports no references. With nothing to remove,
        /// the response is left untouched.
        /// </summary>
        private bool IsRemoveAllowed(Guid projectId, string matrixName, MatrixDefine[] definesToRemove, SaveMatrixDefinesResponse response)
        {
            var preRemoveCheck = new AreBeingReferencedCheck(projectId, matrixName, definesToRemove.Select(a => a.Name).ToArray());
            if (definesToRemove.Any())
            {
                DomainChecks.Check(preRemoveCheck);
                // Overwrites the response's reasons even when the check finds none.
                response.ReasonsWhySaveWasRejected = preRemoveCheck.ReferenceDescriptions;
            }

            return !preRemoveCheck.ReferenceDescriptions.Any();
        }
    }
}
