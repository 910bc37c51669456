/*
 * A matrix of cost items that is identifiable and sharded, with a name, description, unit, default
 * quantity and four lists: defines, attributes, cost estimate templates and items. Every mutator
 * takes the project id first. The add, re-insert and delete methods return the affected entities
 * or their Guids, while the Set methods return nothing.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity
{
    public interface IMatrix : IShard, IIdentifiable
    {
        string Description { get; }
        string Name { get; }
        string Unit { get; }
        /// <summary>
        /// DefaultQuantity has both a setter and SetDefaultQuantity; unlike the method, the setter
        /// takes no project id.
        /// </summary>
        decimal DefaultQuantity { get; set; }
        IMatrixDefineList MatrixDefineList { get; }
        IMatrixAttributeList MatrixAttributeList { get; }
        IMatrixCostEstimateTemplateList MatrixCostEstimateTemplateList { get; }
        IMatrixItemList MatrixItemList { get; }

        void SetName(Guid projectId, string name);
        void SetDescription(Guid projectId, string description);
        void SetUnit(Guid projectId, string unit);
        void SetDefaultQuantity(Guid projectId, decimal defaultQuantity);
        MatrixCostEstimateTemplate AddTemplate(Guid projectId, string name, CostEstimateCalculationMode estimateMode, decimal? quantity = null);
        MatrixCostEstimateTemplate[] DeleteTemplates(Guid projectId, Guid[] matrixCostEstimateTemplateIds);
        /// <summary>
        /// ReInsertTemplate and ReInsertAttribute take an explicit id, whereas AddTemplate and
        /// AddAttribute take none.
        /// </summary>
        MatrixCostEstimateTemplate ReInsertTemplate(Guid projectId, Guid templateId, string name, decimal quantity, IUpdatableCostEstimate costEstimate);
        Guid[] AddMatrixItems(Guid projectId, IEnumerable<MatrixItem> itemsToAdd);
        /// <summary>
        /// Two overloads: the first links the new item to an existing template by id, and the
        /// second names the template and also takes a default estimate mode. In both,
        /// attributeValues is optional and keyed by Guid.
        /// </summary>
        MatrixItem AddItem(Guid projectId, string matrixItemName, int vertical, int horizontal, Guid matrixCostEstimateTemplateId, IDictionary<Guid, decimal> attributeValues = null);
        MatrixItem AddItem(Guid projectId, string matrixItemName, int vertical, int horizontal, string matrixCostEstimateTemplateName, CostEstimateCalculationMode defaultEstimateMode, IDictionary<Guid, decimal> attributeValues = null);
        MatrixItem[] DeleteMatrixItems(Guid projectId, Guid[] matrixItemIds);
        /// <summary>
        /// Bulk adds take DTO arrays for attributes and defines and return entity arrays, but take
        /// entities for items and templates and return Guid arrays.
        /// </summary>
        MatrixAttribute[] AddAttributes(Guid projectId, MatrixAttributeMetadataDto[] attributes);
        MatrixAttribute ReInsertAttribute(Guid projectId, Guid attributeId, string name, string description, MatrixAttributeType attributeType, int sortOrder);
        MatrixAttribute AddAttribute(Guid projectId, string name, string description, MatrixAttributeType attributeType, int sortOrder);
        /// <summary>
        /// Removals take entity arrays for attributes and defines but Guid arrays for templates and
        /// items; each returns an array of the matching entity type.
        /// </summary>
        MatrixAttribute[] RemoveAttributes(Guid projectId, MatrixAttribute[] attributes);
        MatrixDefine AddDefine(Guid projectId, string name, decimal value, string description, int sortOrder);
        MatrixDefine[] AddDefines(Guid projectId, MatrixDefineDto[] defines);
        MatrixDefine[] RemoveDefines(Guid projectId, MatrixDefine[] defines);
        Guid[] AddTemplates(Guid projectId, List<MatrixCostEstimateTemplate> newTemplates);
        /// <summary>
        /// Takes no project id, unlike the mutators; mustExist defaults to false.
        /// </summary>
        MatrixCostEstimateTemplate GetTemplate(Guid id, bool mustExist = false);
    }
}
