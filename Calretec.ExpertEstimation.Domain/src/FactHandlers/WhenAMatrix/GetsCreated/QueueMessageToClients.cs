/*
 * Converts each added matrix to a DTO, keeps the DTOs by matrix id, and queues a single
 * MatricesAddedMessage built on that dictionary. Later facts on the same instance update the
 * dictionary but queue nothing new.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.GetsCreated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<MatrixAdded>
    {
        private readonly IMatrixDtoDomainService              _matrixDtoDomainService;
        /// <summary>
        /// Keyed by matrix id, so each matrix appears at most once; this same dictionary object is
        /// passed to the queued message.
        /// </summary>
        private readonly Dictionary<Guid, MatrixDto>     _addedMatricesById = new Dictionary<Guid, MatrixDto>();
        private          bool                            _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IMatrixDtoDomainService matrixDtoDomainService)
            : base(unitOfWork)
        {
            _matrixDtoDomainService = matrixDtoDomainService;
        }

        public void Handle(MatrixAdded fact)
        {
            var newDto = _matrixDtoDomainService.ToMatrixDto(fact.Matrix);

            // A repeated MatrixAdded for the same id replaces the stored DTO with the newest one
            // instead of throwing on a duplicate key.
            if (!_addedMatricesById.ContainsKey(fact.Matrix.Id))
            {
                _addedMatricesById.Add(fact.Matrix.Id, newDto);
            }
            else
            {
                _addedMatricesById[fact.Matrix.Id] = newDto;
            }

            // E.g. facts for A then B: A is stored and the message is queued. B is stored in the
            // same dictionary and the method returns here.
            if (_messageQueued)
            {
                return;
            }

            UnitOfWork.QueueMessage(new MatricesAddedMessage(fact.ProjectId, _addedMatricesById));

            _messageQueued = true;
        }
    }
}
