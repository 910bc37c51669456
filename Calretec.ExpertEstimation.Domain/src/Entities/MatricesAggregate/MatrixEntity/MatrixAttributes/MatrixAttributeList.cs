/*
 * Keeps the attributes of one matrix in a private list and handles their addition and removal.
 * Additions reject a name already present, compared ordinally and ignoring case.
 * ReInsertMatrixAttribute also rejects a reused Id, so an attribute can be restored under its
 * original Id. Each add raises a ShardChanged fact for the matrix and a MatrixAttributesAdded fact
 * holding the single new attribute. Removal raises one deleted fact for the whole batch, followed
 * by ShardChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes
{
    [ProtoContract(Surrogate = typeof(MatrixAttributeListSurrogate))]
    public class MatrixAttributeList : IMatrixAttributeList, IGetPersisted
    {
        private readonly List<MatrixAttribute> _items;
        
        /// <summary>
        /// Leaves MatrixId and LockId at their default Guid values.
        /// </summary>
        public MatrixAttributeList()
        {
            this._items = new List<MatrixAttribute>();
        }

        public MatrixAttributeList(Guid matrixId)
        {
            this.MatrixId = matrixId;
            // Each new list gets a fresh random LockId, while the JSON constructor keeps the
            // stored one.
            this.LockId = Guid.NewGuid();
            this._items = new List<MatrixAttribute>();
        }
        
        [JsonConstructor]
        public MatrixAttributeList(Guid matrixId, Guid lockId, IEnumerable<MatrixAttribute> items)
        {
            this.MatrixId = matrixId;
            this.LockId = lockId;
            // Copies the items into a new list, so later changes to the source sequence do not
            // reach this list. A null sequence throws.
            this._items = new List<MatrixAttribute>(items);
        }

        public Guid MatrixId { get; private set; }
        
        public Guid LockId { get; private set; }
        
        public IEnumerable<MatrixAttribute> Items => this._items;

        public MatrixAttribute ReInsertMatrixAttribute(
            Guid projectId,
            Guid matrixId,
            Guid attributeId,
            string resolvedName,
            string description,
            MatrixAttributeType attributeType, int sortOrder)
        {
            // Duplicate Ids and duplicate names are both rejected here.
            var entityExists = this._items.Any(item => item.Id == attributeId);
            if (entityExists)
            {
                throw new ArgumentException($"An attribute with Id {attributeId} already exist.");
            }
            if (this._items.Any(ma => ma.Name.Equals(resolvedName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ExpertEstimationException("Matrix Attributes must have a unique name");
            }
            // The Id is set before the attribute is added, so the single Added fact carries the
            // final Id.
            var matrixAttribute = new MatrixAttribute(this.MatrixId, resolvedName, description, attributeType, sortOrder);
            matrixAttribute.Id = attributeId;
            this._items.Add(matrixAttribute);
            DomainFacts.Raise(new ShardChanged(this.MatrixId, typeof(Matrix)));
            
            // The Added fact uses the matrixId argument, while the attribute and ShardChanged use
            // this list's MatrixId.
            DomainFacts.Raise(new MatrixAttributesAdded(projectId, matrixId, new []{ matrixAttribute }));
            return matrixAttribute;
        }

        public MatrixAttribute AddMatrixAttribute(
            Guid projectId,
            Guid matrixId,
            string resolvedName,
            string description,
            MatrixAttributeType attributeType, int sortOrder)
        {
            return this.AddMatrixAttributeInternal(projectId, matrixId, resolvedName, description, attributeType, sortOrder);
        }

        public MatrixAttribute[] AddMatrixAttributes(
            Guid projectId,
            Guid matrixId,
            MatrixAttributeMetadataDto[] attributes)
        {
            // Adds one attribute at a time through AddMatrixAttribute, so each name is also
            // checked against attributes added earlier in the same batch. A duplicate midway
            // throws after the earlier ones are already added and their facts raised. Each
            // attribute raises its own pair of facts, with no single batch fact. ToArray makes the
            // lazy Select run immediately.
            var result = attributes
                .Select(a => this.AddMatrixAttribute(projectId, matrixId, a.Name, a.Description, a.AttributeType, a.SortOrder)).ToArray();
            return result;
        }

        private MatrixAttribute AddMatrixAttributeInternal(
            Guid projectId,
            Guid matrixId,
            string resolvedName,
            string description,
            MatrixAttributeType attributeType, int sortOrder)
        {
            if (this._items.Any(ma => ma.Name.Equals(resolvedName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ExpertEstimationException("Matrix Attributes must have a unique name");
            }
            
            var matrixAttribute = new MatrixAttribute(this.MatrixId, resolvedName, description, attributeType, sortOrder);
            this._items.Add(matrixAttribute);
            
            DomainFacts.Raise(new ShardChanged(this.MatrixId, typeof(Matrix)));
            DomainFacts.Raise(new MatrixAttributesAdded(projectId, matrixId, new []{ matrixAttribute }));
            
            return matrixAttribute;
        }
        
        public MatrixAttribute[] RemoveMatrixAttributes(Guid projectId, Guid matrixId, MatrixAttribute[] matrixAttributes)
        {
            // An empty batch returns at once and raises no facts.
            if (matrixAttributes.Length == 0) return matrixAttributes;

            foreach (var matrixAttribute in matrixAttributes)
            {
                // Remove ignores attributes that are not in the list. The deleted fact and the
                // return value still include every attribute passed in.
                this._items.Remove(matrixAttribute);
            }

            DomainFacts.Raise(new MatrixAttributesDeleted(projectId, matrixId, matrixAttributes));
            DomainFacts.Raise(new ShardChanged(this.MatrixId, typeof(Matrix)));

            return matrixAttributes;
        }
    }
}
