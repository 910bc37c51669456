/*
 * Represents a matrix with a name, description, unit and default quantity, plus four child lists
 * (defines, attributes, cost estimate templates and items) that are bound to its Id. Mutating
 * methods hand the work to the child list and raise DomainFacts events: a ShardChanged for the
 * entity, and for the scalar setters a specific fact carrying the project id. Items point at
 * templates by id and hold a value per attribute. Adding or re-inserting an attribute sets it to 0
 * on each existing item, removing one strips it from each item, and templates still used by an
 * item cannot be deleted. JSON uses short property names, and protobuf goes through a surrogate
 * type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity
{
    /// <summary>
    /// Protobuf serializes this type through MatrixSurrogate, so a new persisted member must also
    /// be carried by that surrogate.
    /// </summary>
    [ProtoContract(Surrogate = typeof(MatrixSurrogate))]
    public class Matrix : Entity, IMatrix
    {
        /// <summary>
        /// Readonly and assigned only in constructors; the parameterless constructor assigns none
        /// of the four, so they stay null on that path.
        /// </summary>
        private readonly MatrixDefineList _matrixDefineList;
        private readonly MatrixAttributeList _matrixAttributeList;
        private readonly MatrixCostEstimateTemplateList _matrixCostEstimateTemplateList;
        private readonly MatrixItemList _matrixItemList;

        public Matrix()
        {
        }

        /// <summary>
        /// base(id) runs before this body, so this.Id is already set when each child list is
        /// created with it.
        /// </summary>
        public Matrix(Guid id, string name, string? description = null, string? unit = null, decimal defaultQuantity = 1) : base(id)
        {
            this.Name = name;
            this.Description = description;
            this.Unit = unit;
            this.DefaultQuantity = defaultQuantity;

            _matrixDefineList = new MatrixDefineList(this.Id);
            _matrixAttributeList = new MatrixAttributeList(this.Id);
            _matrixCostEstimateTemplateList = new MatrixCostEstimateTemplateList(this.Id);
            _matrixItemList = new MatrixItemList(this.Id);
        }

        /// <summary>
        /// Gives the new matrix a fresh Guid and empty child lists.
        /// </summary>
        public Matrix(string name, string? description = null, string? unit = null, decimal defaultQuantity = 1)
            : this(Guid.NewGuid(), name, description, unit, defaultQuantity)
        {
        }

        /// <summary>
        /// Chains through the constructor that generates a new Guid and empty lists, then replaces
        /// those lists with the deserialized ones; a null argument is stored as null because of the
        /// null-forgiving operator.
        /// </summary>
        [JsonConstructor]
        public Matrix(string name, string? description, string? unit, decimal defaultQuantity, MatrixDefineList? matrixDefineList, MatrixAttributeList? matrixAttributeList, MatrixCostEstimateTemplateList? matrixCostEstimateTemplateList, MatrixItemList? matrixItemList) :
            this(name, description, unit, defaultQuantity)
        {
            this._matrixDefineList = matrixDefineList!;
            this._matrixAttributeList = matrixAttributeList!;
            this._matrixCostEstimateTemplateList = matrixCostEstimateTemplateList!;
            this._matrixItemList = matrixItemList!;
        }

        /// <summary>
        /// The JSON names D, N, U, DQ, MDL, MAL, MCETL and MIL are the serialized format, so
        /// renaming one changes what is written and read.
        /// </summary>
        [JsonProperty("D")]
        public string? Description { get; protected set; }

        [JsonProperty("N")]
        public string Name { get; protected set; }

        [JsonProperty("U")]
        public string? Unit { get; protected set; }

        /// <summary>
        /// The public setter skips the greater-than-zero check and the facts that
        /// SetDefaultQuantity applies.
        /// </summary>
        [JsonProperty("DQ")]
        public decimal DefaultQuantity { get; set; }

        /// <summary>
        /// Exposes the backing list through its interface; it serializes under MDL, and the
        /// constructor marked JsonConstructor takes it back as the matrixDefineList parameter.
        /// </summary>
        [JsonProperty("MDL")]
        public IMatrixDefineList MatrixDefineList => this._matrixDefineList;

        [JsonProperty("MAL")]
        public IMatrixAttributeList MatrixAttributeList => this._matrixAttributeList;

        [JsonProperty("MCETL")]
        public IMatrixCostEstimateTemplateList MatrixCostEstimateTemplateList => this._matrixCostEstimateTemplateList;

        [JsonProperty("MIL")]
        public IMatrixItemList MatrixItemList => this._matrixItemList;

        /// <summary>
        /// An unchanged value returns early, so no fact is raised; otherwise ShardChanged is raised
        /// before MatrixNameChanged, and SetDescription and SetUnit follow the same pattern.
        /// </summary>
        public void SetName(Guid projectId, string name)
        {
            if (this.Name == name) return;

            this.Name = name;
            DomainFacts.Raise(new ShardChanged(this));
            DomainFacts.Raise(new MatrixNameChanged(projectId, this));
        }

        public void SetDescription(Guid projectId, string? description)
        {
            if (this.Description == description) return;

            this.Description = description;
            DomainFacts.Raise(new ShardChanged(this));
            DomainFacts.Raise(new MatrixDescriptionChanged(projectId, this));
        }

        public void SetUnit(Guid projectId, string? unit)
        {
            if (this.Unit == unit) return;

            this.Unit = unit;
            DomainFacts.Raise(new ShardChanged(this));
            DomainFacts.Raise(new MatrixUnitChanged(projectId, this));
        }

        public void SetDefaultQuantity(Guid projectId, decimal defaultQuantity)
        {
            // The equality check runs before validation, so passing the current value returns
            // quietly, while SetDefaultQuantity(p, 0) on a matrix at 1 throws.
            if (defaultQuantity == this.DefaultQuantity) return;

            if (defaultQuantity <= 0)
            {
                throw new ExpertEstimationException("The Default Quantity for matrix {0} must be greater than 0"
                    .FormatWith(this.Name));
            }

            this.DefaultQuantity = defaultQuantity;
            DomainFacts.Raise(new ShardChanged(this));
            DomainFacts.Raise(new MatrixDefaultQuantityChanged(projectId, this));
        }

        public MatrixCostEstimateTemplate AddTemplate(Guid projectId, string name, CostEstimateCalculationMode estimateMode, decimal? quantity = null)
        {
            return _matrixCostEstimateTemplateList.AddTemplate(projectId, this, name, estimateMode, quantity);
        }

        /// <summary>
        /// Refuses the whole batch if any item references any of the ids; ShardChanged is raised
        /// only after this check passes, before the list deletes.
        /// </summary>
        public MatrixCostEstimateTemplate[] DeleteTemplates(Guid projectId, Guid[] matrixCostEstimateTemplateIds)
        {
            if (this.MatrixItemList.Items.Any(i => matrixCostEstimateTemplateIds.Contains(i.MatrixCostEstimateTemplateId)))
            {
                throw new ValidationException("Cannot delete templates, one or more are currently in use.");
            }
            DomainFacts.Raise(new ShardChanged(this));
            
            return _matrixCostEstimateTemplateList.DeleteTemplates(projectId, this.Id, this.Name, matrixCostEstimateTemplateIds);
        }

        /// <summary>
        /// ShardChanged is raised before the list call, so it is raised even if that call throws.
        /// </summary>
        public MatrixCostEstimateTemplate ReInsertTemplate(Guid projectId, Guid templateId, string name,
            decimal quantity, IUpdatableCostEstimate costEstimate)
        {
            DomainFacts.Raise(new ShardChanged(this));
            return _matrixCostEstimateTemplateList.ReInsertTemplate(projectId, templateId, this, name, quantity, costEstimate);
        }

        /// <summary>
        /// Returns an empty array without touching the item list when IsNullOrEmpty is true; no
        /// ShardChanged is raised here in either case.
        /// </summary>
        public Guid[] AddMatrixItems(Guid projectId, IEnumerable<MatrixItem> itemsToAdd)
        {
            return itemsToAdd.IsNullOrEmpty() ? Array.Empty<Guid>() : _matrixItemList.AddMatrixItems(projectId, itemsToAdd);
        }

        /// <summary>
        /// Builds one value per current attribute, default 0, and copies only supplied values whose
        /// key is a known attribute. With attributes A and B and input {A: 5, X: 7}, the item gets
        /// {A: 5, B: 0}.
        /// </summary>
        public MatrixItem AddItem(Guid projectId, string? matrixItemName, int vertical, int horizontal, Guid matrixCostEstimateTemplateId, IDictionary<Guid, decimal>? attributeValues = null)
        {
            var newAttributeValues = this.MatrixAttributeList.Items.ToDictionary(i => i.Id, i => 0m);

            if (attributeValues != null)
            {
                attributeValues.Where(i => newAttributeValues.ContainsKey(i.Key)).ForEach(i =>
                {
                    newAttributeValues[i.Key] = i.Value;
                });
            }

            // ShardChanged comes after the list call, so nothing is raised if the add throws.
            var result = _matrixItemList.AddItem(projectId, this.Id, matrixItemName, vertical, horizontal, matrixCostEstimateTemplateId, newAttributeValues);
            DomainFacts.Raise(new ShardChanged(this));
            return result;
        }

        /// <summary>
        /// Finds or creates the template by name, then adds the item through the id-based overload,
        /// which raises ShardChanged a second time.
        /// </summary>
        public MatrixItem AddItem(Guid projectId, string matrixItemName, int vertical, int horizontal, string matrixCostEstimateTemplateName, CostEstimateCalculationMode defaultEstimateMode, IDictionary<Guid, decimal>? attributeValues = null)
        {
            MatrixCostEstimateTemplate matrixCostEstimateTemplate;

            if (!string.IsNullOrWhiteSpace(matrixCostEstimateTemplateName))
            {
                // Matching ignores case under the current culture; SingleOrDefault throws if two
                // templates match, and a template with a null Name never matches.
                matrixCostEstimateTemplate = this.MatrixCostEstimateTemplateList.Items.SingleOrDefault(t =>
                    t.Name?.Equals(matrixCostEstimateTemplateName, StringComparison.CurrentCultureIgnoreCase) ?? false);

                // A missing template is created with defaultEstimateMode and no quantity.
                matrixCostEstimateTemplate ??= this.AddTemplate(projectId, matrixCostEstimateTemplateName, defaultEstimateMode);
            }
            else
            {
                // A blank or whitespace name produces a generated name such as "Template V: 3 H:
                // 5" for vertical 3 and horizontal 5, made unique against the existing template
                // names with a case-insensitive comparison.
                var templateNames = this.MatrixCostEstimateTemplateList.Items.Select(t => t.Name).ToArray();
                var templateName = string.Format("Template V: {0} H: {1}", vertical, horizontal)
                    .ToUniqueString(templateNames, StringComparison.CurrentCultureIgnoreCase);
                matrixCostEstimateTemplate = this.AddTemplate(projectId, templateName, defaultEstimateMode);
            }

            DomainFacts.Raise(new ShardChanged(this));

            return this.AddItem(projectId, matrixItemName, vertical, horizontal, matrixCostEstimateTemplate.Id, attributeValues);
        }

        /// <summary>
        /// ShardChanged is raised before the deletion runs.
        /// </summary>
        public MatrixItem[] DeleteMatrixItems(Guid projectId, Guid[] matrixItemIds)
        {
            DomainFacts.Raise(new ShardChanged(this));
            return _matrixItemList.Delete(projectId, this.Id, matrixItemIds);
        }

        /// <summary>
        /// Each newly added attribute gets value 0 on every existing item so items keep a value for
        /// every attribute; this method raises no ShardChanged itself.
        /// </summary>
        public MatrixAttribute[] AddAttributes(Guid projectId, MatrixAttributeMetadataDto[] attributes)
        {
            var addedAttributes = _matrixAttributeList.AddMatrixAttributes(projectId, this.Id, attributes);

            foreach (var addedAttribute in addedAttributes)
            {
                foreach (var item in this.MatrixItemList.Items)
                {
                    item.SetAttributeValue(projectId, this.Id, addedAttribute.Id, 0m, false);
                }
            }

            return addedAttributes;
        }

        /// <summary>
        /// The re-inserted attribute is reset to 0 on every item; earlier values for that id are
        /// not restored here.
        /// </summary>
        public MatrixAttribute ReInsertAttribute(Guid projectId, Guid attributeId,
            string name, string? description, MatrixAttributeType attributeType, int sortOrder)
        {
            var attr = _matrixAttributeList.ReInsertMatrixAttribute(projectId, this.Id, attributeId,
                name, description, attributeType, sortOrder);

            this.MatrixItemList.Items.ForEach(item =>
            {
                item.SetAttributeValue(projectId, this.Id, attributeId, 0m, false);
            });

            return attr;
        }

        /// <summary>
        /// Same propagation as AddAttributes, for a single attribute.
        /// </summary>
        public MatrixAttribute AddAttribute(Guid projectId, string name, string? description,
            MatrixAttributeType attributeType, int sortOrder)
        {
            var attr = _matrixAttributeList.AddMatrixAttribute(projectId, this.Id,
                name, description, attributeType, sortOrder);

            foreach (var item in this.MatrixItemList.Items)
            {
                item.SetAttributeValue(projectId, this.Id, attr.Id, 0m, false);
            }

            return attr;
        }

        public MatrixAttribute[] RemoveAttributes(Guid projectId, MatrixAttribute[] attributes)
        {
            var removedAttributes = _matrixAttributeList.RemoveMatrixAttributes(projectId, this.Id, attributes);

            // Loops over the attributes passed in, not over removedAttributes, so item values for
            // every passed id are removed.
            for (int i = 0; i < attributes.Length; i++)
            {
                foreach (var item in this.MatrixItemList.Items)
                {
                    item.RemoveAttributeValue(attributes[i].Id);
                }
            }

            DomainFacts.Raise(new ShardChanged(this));

            return removedAttributes;
        }

        /// <summary>
        /// ShardChanged is raised before the define is added.
        /// </summary>
        public MatrixDefine AddDefine(Guid projectId, string name, decimal value, string description, int sortOrder)
        {
            DomainFacts.Raise(new ShardChanged(this));
            return _matrixDefineList.AddMatrixDefine(projectId, this.Id, name, value, description, sortOrder);
        }

        /// <summary>
        /// Raises ShardChanged once here and again for each define through AddDefine; an empty
        /// array still raises the first one.
        /// </summary>
        public MatrixDefine[] AddDefines(Guid projectId, MatrixDefineDto[] defines)
        {
            DomainFacts.Raise(new ShardChanged(this));
            return defines.Select(a => this.AddDefine(projectId, a.Name, a.Value, a.Description, a.SortOrder)).ToArray();
        }

        /// <summary>
        /// ShardChanged is raised before the removal.
        /// </summary>
        public MatrixDefine[] RemoveDefines(Guid projectId, MatrixDefine[] defines)
        {
            DomainFacts.Raise(new ShardChanged(this));
            return _matrixDefineList.RemoveMatrixDefines(projectId, this.Id, defines);
        }

        /// <summary>
        /// ShardChanged is raised only when the list reports at least one added template id.
        /// </summary>
        public Guid[] AddTemplates(Guid projectId, List<MatrixCostEstimateTemplate> newTemplates)
        {
            var addedTemplates = _matrixCostEstimateTemplateList.AddTemplates(projectId, this.Name, newTemplates);

            if (addedTemplates.Length > 0)
            {
                DomainFacts.Raise(new ShardChanged(this));
            }
            return addedTemplates;
        }

        /// <summary>
        /// With mustExist false a missing id returns null; with true it throws
        /// InvalidOperationException. Either way more than one match throws.
        /// </summary>
        public MatrixCostEstimateTemplate? GetTemplate(Guid id, bool mustExist = false)
        {
            return !mustExist
                ? this.MatrixCostEstimateTemplateList.Items.SingleOrDefault(template => template.Id == id)
                : this.MatrixCostEstimateTemplateList.Items.Single(template => template.Id == id);
        }
    }
}
