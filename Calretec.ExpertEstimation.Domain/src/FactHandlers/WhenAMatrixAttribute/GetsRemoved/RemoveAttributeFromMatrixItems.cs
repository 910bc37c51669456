/*
 * Strips the values of deleted attributes from every item of the affected matrix, loaded for
 * writing through the unit of work. A missing matrix id stops the handler with an exception.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Exceptions.Matrices;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixAttribute.GetsRemoved {
  public class RemoveAttributeFromMatrixItems : EventHandlerBase,
                                                IHandle<MatrixAttributesDeleted>,
                                                IHandleFacts {
    private readonly IMatricesRepository _matricesRepository;

    public RemoveAttributeFromMatrixItems(IUnitOfWork unitOfWork, IMatricesRepository matricesRepository) : base(unitOfWork) {
      _matricesRepository = matricesRepository;
    }


    public void Handle(MatrixAttributesDeleted fact) {
      IMatrix matrix;

      // The whole matrices root for the project is fetched for writing and the matrix is looked up
      // by id; if it is absent, MatrixNotFoundException is thrown and no item is changed.
      if (!_matricesRepository.GetForWrite(fact.ProjectId, this.UnitOfWork).ItemsById.TryGetValue(fact.MatrixId, out matrix)) {
        throw new MatrixNotFoundException(fact.ProjectId, fact.MatrixId);
      }

      // Every deleted attribute is removed from every item, so 2 attributes and 3 items give 6
      // RemoveAttributeValue calls.
      foreach (var attribute in fact.DeletedMatrixAttributes) {
        foreach (var matrixItem in matrix.MatrixItemList.Items) {
          matrixItem.RemoveAttributeValue(attribute.Id);
        }
      }
    }
  }
}
