/*
 * Keeps the defines of one matrix in a private list and is the place where defines are added and
 * removed. Each add or remove raises ShardChanged for the matrix, then a fact listing the affected
 * defines. LockId is a fresh Guid for each newly created list and is carried through JSON
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines
{
    [ProtoContract(Surrogate = typeof(MatrixDefineListSurrogate))]
    public class MatrixDefineList : IMatrixDefineList, IGetPersisted
    {
        private readonly List<MatrixDefine> _items;

        /// <summary>
        /// Leaves MatrixId and LockId at their default values and only creates the empty list.
        /// </summary>
        public MatrixDefineList()
        {
            _items = new List<MatrixDefine>();
        }

        public MatrixDefineList(Guid matrixId)
        {
            MatrixId = matrixId;
            LockId = Guid.NewGuid();
            _items = new List<MatrixDefine>();
        }

        [JsonConstructor]
        public MatrixDefineList(
            Guid matrixId,
            Guid lockId,
            IEnumerable<MatrixDefine> items)
        {
            MatrixId = matrixId;
            LockId = lockId;
            // The items are copied into a new List, so later changes to the source sequence do not
            // reach this list.
            _items = new List<MatrixDefine>(items);
        }

        public Guid MatrixId { get; private set; }

        public Guid LockId { get; private set; }
        
        public IEnumerable<MatrixDefine> Items => _items;

        public MatrixDefine AddMatrixDefine(
            Guid projectId,
            Guid matrixId,
            string resolvedName,
            decimal value,
            string description,
            int sortOrder)
        {
            // Names must be unique ignoring case: with Rate present, adding RATE throws before
            // anything is added or raised. The new define takes this list's MatrixId, not the
            // matrixId argument.
            if (_items.Any(md => md.Name.Equals(resolvedName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ExpertEstimationException($"Matrix defines must have a unique name");
            }

            var md = new MatrixDefine(MatrixId, resolvedName, description, value, sortOrder);

            _items.Add(md);

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixDefinesAdded(projectId, matrixId, new[] { md }));

            return md;
        }

        /// <summary>
        /// List.Remove matches by reference, because MatrixDefine does not override Equals, and a
        /// define not found in the list is skipped. The facts and the return value still list every
        /// define that was passed in, including any that were not present.
        /// </summary>
        public MatrixDefine[] RemoveMatrixDefines(Guid projectId, Guid matrixId, MatrixDefine[] matrixDefines)
        {
            foreach (var md in matrixDefines)
            {
                _items.Remove(md);
            }

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixDefinesRemoved(projectId, matrixId, matrixDefines));

            return matrixDefines;
        }
    }
}
