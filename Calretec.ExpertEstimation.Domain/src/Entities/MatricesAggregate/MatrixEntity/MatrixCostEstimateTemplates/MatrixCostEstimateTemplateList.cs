/*
 * Keeps the cost estimate templates of one matrix in a private list, with a LockId generated for a
 * new list and kept through the JSON constructor. AddTemplate builds a template from a matrix and
 * calculation mode. ReInsertTemplate rebuilds one from an existing cost estimate under a given Id.
 * Both reject a name already in the list. DeleteTemplates removes by Id and AddTemplates appends
 * prepared templates in bulk. Each operation raises MatrixCostEstimateTemplatesAdded or
 * MatrixCostEstimateTemplatesDeleted, and all except AddTemplates also raise ShardChanged for the
 * matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates
{
    [ProtoContract(Surrogate = typeof(MatrixCostEstimateTemplateListSurrogate))]
    public class MatrixCostEstimateTemplateList : IMatrixCostEstimateTemplateList, IGetPersisted
    {
        private readonly List<MatrixCostEstimateTemplate> _items;

        public MatrixCostEstimateTemplateList()
        {
            this._items = new List<MatrixCostEstimateTemplate>();
        }

        public MatrixCostEstimateTemplateList(Guid matrixId)
        {
            this.MatrixId = matrixId;
            this.LockId = Guid.NewGuid();
            this._items = new List<MatrixCostEstimateTemplate>();
        }
        
        [JsonConstructor]
        public MatrixCostEstimateTemplateList(Guid matrixId, Guid lockId, IEnumerable<MatrixCostEstimateTemplate> items)
        {
            this.MatrixId = matrixId;
            this.LockId = lockId;
            this._items = new List<MatrixCostEstimateTemplate>(items);
        }
        
        public Guid MatrixId { get; private set; }
        
        public Guid LockId { get; private set; }
        
        public IEnumerable<MatrixCostEstimateTemplate> Items => this._items;

        public MatrixCostEstimateTemplate AddTemplate(Guid projectId, Matrix matrix, string name, CostEstimateCalculationMode estimateMode, decimal? quantity = null)
        {
            // The name check is calvetro and case-sensitive, unlike the case-insensitive check on
            // matrix attribute names.
            if (this.Items.Any(t => t.Name == name))
            {
                throw new ExpertEstimationException("Cost Estimate template names must be unique");
            }
            
            var costEstimateTemplate = new MatrixCostEstimateTemplate(matrix, name, estimateMode, quantity);
            this._items.Add(costEstimateTemplate);
            
            DomainFacts.Raise(new ShardChanged(this.MatrixId, typeof(Matrix)));
            DomainFacts.Raise(new MatrixCostEstimateTemplatesAdded(projectId, matrix.Id, matrix.Name, new []{ costEstimateTemplate }));
            return costEstimateTemplate;
        }

        // Used when we want to make sure we keep the ID of the template
        public MatrixCostEstimateTemplate ReInsertTemplate(Guid projectId, Guid templateId, Matrix matrix, string name, decimal quantity,
            IUpdatableCostEstimate costEstimate)
        {
            
            // The same exact-match name check as AddTemplate. Only the name is checked, so an
            // existing template with the same Id does not stop the insert.
            if (this.Items.Any(t => t.Name == name))
            {
                throw new ExpertEstimationException("Cost Estimate template names must be unique");
            }
            
            // This constructor takes the list's MatrixId rather than the Matrix, along with the
            // quantity and cost estimate. The initializer sets Id after the constructor runs, so
            // the template carries templateId before it is added and before the fact is raised.
            var costEstimateTemplate = new MatrixCostEstimateTemplate(this.MatrixId, name, quantity, costEstimate)
            {
                Id = templateId
            };
            
            this._items.Add(costEstimateTemplate);
            
            DomainFacts.Raise(new ShardChanged(this.MatrixId, typeof(Matrix)));
            DomainFacts.Raise(new MatrixCostEstimateTemplatesAdded(projectId, matrix.Id, matrix.Name, new []{ costEstimateTemplate }));
            return costEstimateTemplate;
        }
        
        public MatrixCostEstimateTemplate[] DeleteTemplates(Guid projectId, Guid matrixId, string matrixName, Guid[] templateIds)
        {
            // ToArray takes a snapshot first, so removing from _items afterwards does not disturb
            // the enumeration. Ids with no matching template are ignored. For example, with
            // templateIds {A, X} where only A exists, only A is removed and reported. Both facts
            // are raised even when nothing matched, with an empty array.
            var removedTemplates = this._items
                .Where(t => templateIds.Contains(t.Id))
                .ToArray();
            
            removedTemplates.ForEach(t => this._items.Remove(t));
            
            DomainFacts.Raise(new ShardChanged(this.MatrixId, typeof(Matrix)));
            DomainFacts.Raise(new MatrixCostEstimateTemplatesDeleted(projectId, matrixId, matrixName, removedTemplates));
            return removedTemplates;
        }

        /// <summary>
        /// Appends the given templates as they are, with no name or Id checks, and returns their
        /// Ids in input order. Only the Added fact is raised, and only when at least one template
        /// was given. An empty list returns an empty array and raises nothing.
        /// </summary>
        public Guid[] AddTemplates(Guid projectId, string matrixName, List<MatrixCostEstimateTemplate> newTemplates)
        {
            var addedtemplates = new List<MatrixCostEstimateTemplate>();
            var templateIds = new List<Guid>();
            
            foreach (var template in newTemplates)
            {
                this._items.Add(template);
                addedtemplates.Add(template);
                templateIds.Add(template.Id);
            }

            if (addedtemplates.Count > 0)
            {
                DomainFacts.Raise(new MatrixCostEstimateTemplatesAdded(projectId, this.MatrixId, matrixName, addedtemplates));
            }
            
            return templateIds.ToArray();
        }
    }
}
