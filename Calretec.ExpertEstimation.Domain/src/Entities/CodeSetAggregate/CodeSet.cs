/*
 * Holds a code set as a flat list of codes whose hierarchy comes from each code's ParentId, with
 * Guid.Empty marking a top-level code. Each public setter that takes a projectId returns early
 * when the value is unchanged. Otherwise it validates and assigns through a private overload, then
 * raises a domain fact carrying that project id and this set. The constructors assign values
 * directly, without those checks or facts. Codes enter the set either as new codes through AddCode
 * or, with their ids and allocations, through ReInsertCode and ReInsertCodes; both paths reject a
 * name already used under the same parent.
 */
namespace Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dtos.Codes;
    using Enums;
    using Exceptions;
    using Extensions;
    using Facts.CodeSets;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;
    using ProtoBuf;
    using Properties;
    using Surrogates;
    using Calretec.ExpertEstimation.Extensions;

    /// <summary>
    /// protobuf-net serializes this class through CodeSetSurrogate instead of reading its members
    /// directly.
    /// </summary>
    [ProtoContract(Surrogate = typeof(CodeSetSurrogate))]
    public class CodeSet : Entity, ICodeSet
    {
        /// <summary>
        /// Keeps insertion order, and Items exposes this same list.
        /// </summary>
        private readonly List<ICode> _items;

        /// <summary>
        /// Defaults the spread-results flag to true and the mode to ParentToChild, and leaves Name,
        /// Description and Reference null.
        /// </summary>
        public CodeSet()
        {
            _items = new List<ICode>();

            ValuesCalculatedBasedOnSpreadResults = true;
            InheritAllocationsMode = CodeSetInheritAllocationsMode.ParentToChild;
        }

#pragma warning disable 8618
        /// <summary>
        /// Chains through the reference constructor, then sets Id and appends items exactly as
        /// given, skipping the duplicate and parent checks that ReInsertCode applies; a null items
        /// argument leaves the set empty.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        public CodeSet(Guid id, string name, string description, string reference, bool valuesCalculatedBasedOnSpreadResults, CodeSetInheritAllocationsMode inheritAllocationsMode, IEnumerable<ICode> items)
            : this(name, description, reference, valuesCalculatedBasedOnSpreadResults, inheritAllocationsMode)
        {
            Id = id;

            if (items != null)
            {
                _items.AddRange(items);
            }
        }
#pragma warning restore 8618

        /// <summary>
        /// Assigns name and description without the length checks that SetName and SetDescription
        /// enforce.
        /// </summary>
        public CodeSet(string name, string description, bool valuesCalculatedBasedOnSpreadResults, CodeSetInheritAllocationsMode inheritAllocationsMode)
        {
            Name = name;
            Description = description;
            ValuesCalculatedBasedOnSpreadResults = valuesCalculatedBasedOnSpreadResults;
            InheritAllocationsMode = inheritAllocationsMode;

            _items = new List<ICode>();
        }

        public CodeSet(string name, string description, string reference, bool valuesCalculatedBasedOnSpreadResults, CodeSetInheritAllocationsMode inheritAllocationsMode)
            : this(name, description, valuesCalculatedBasedOnSpreadResults, inheritAllocationsMode)
        {
            Reference = reference;
        }

        public string Description { get; protected set; }

        public string Name { get; protected set; }

        public string Reference { get; protected set; }

        public bool ValuesCalculatedBasedOnSpreadResults { get; protected set; }

        public CodeSetInheritAllocationsMode InheritAllocationsMode { get; protected set; }

        /// <summary>
        /// This is the live list rather than a copy, so later adds and deletes show through it.
        /// </summary>
        public IEnumerable<ICode> Items => _items;

        /// <summary>
        /// Validation in the private overload runs before the fact is raised, so invalid input
        /// throws and no fact is raised.
        /// </summary>
        public void SetName(Guid projectId, string name)
        {
            if (Name == name) return;

            SetName(name);

            DomainFacts.Raise(new CodeSetNameChanged(projectId, this));
        }

        private void SetName(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) throw new ExpertEstimationException("The name for code set cannot be empty");
            // The check is Length > 40, so a 40-character name passes and a 41-character name
            // throws.
            if (!string.IsNullOrEmpty(name) && name.Length > 40) throw new ExpertEstimationException("The name for code set must be less than 40 characters");

            Name = name;
        }

        public void SetDescription(Guid projectId, string description)
        {
            if (Description == description) return;

            SetDescription(description);

            DomainFacts.Raise(new CodeSetDescriptionChanged(projectId, this));
        }

        private void SetDescription(string description)
        {
            // Null or empty descriptions are allowed; up to 1000 characters pass.
            if (!string.IsNullOrEmpty(description) && description.Length > 1000) throw new ExpertEstimationException("The description for code set must be less than 1000 characters");

            Description = description;
        }

        public void SetReference(Guid projectId, string reference)
        {
            // The stored value is trimmed but this comparison uses the raw argument, so passing "
            // AB" when "AB" is stored still stores "AB" and raises the fact.
            if (Reference == reference) return;

            SetReference(reference);

            DomainFacts.Raise(new CodeSetReferenceChanged(projectId, this));
        }

        private void SetReference(string reference)
        {
            // Trims before measuring, so "  ABC  " is stored as "ABC", whitespace-only becomes
            // empty, and null stays null.
            reference = reference?.Trim();

            if (!string.IsNullOrEmpty(reference) && reference.Length > 25) throw new ExpertEstimationException("The reference for code set must be less than 25 characters");

            Reference = reference;
        }

        public void SetValuesCalculatedBasedOnSpreadResults(Guid projectId, bool valuesCalculatedBasedOnSpreadResults)
        {
            if (ValuesCalculatedBasedOnSpreadResults == valuesCalculatedBasedOnSpreadResults) return;

            SetValuesCalculatedBasedOnSpreadResults(valuesCalculatedBasedOnSpreadResults);

            DomainFacts.Raise(new CodeSetSetValuesCalculatedBasedOnSpreadResultsChanged(projectId, this));
        }

        private void SetValuesCalculatedBasedOnSpreadResults(bool valuesCalculatedBasedOnSpreadResults)
        {
            ValuesCalculatedBasedOnSpreadResults = valuesCalculatedBasedOnSpreadResults;
        }

        public void SetInheritAllocationsMode(Guid projectId, CodeSetInheritAllocationsMode inheritAllocationsMode)
        {
            if (InheritAllocationsMode == inheritAllocationsMode) return;

            SetInheritAllocationsMode(inheritAllocationsMode);

            DomainFacts.Raise(new CodeSetInheritAllocationsModeChanged(projectId, this));
        }

        private void SetInheritAllocationsMode(CodeSetInheritAllocationsMode inheritAllocationsMode)
        {
            InheritAllocationsMode = inheritAllocationsMode;
        }

        /// <summary>
        /// Inserts each model with the parent check deferred, so a batch may list a child before
        /// its parent. The parents are then checked once against the whole set, which by then
        /// includes the batch. If the check throws, the codes from this batch stay in the set.
        /// </summary>
        public ICode[] ReInsertCodes(CodeReInsertModel[] reinsertModels)
        {
            List<ICode> codes = new List<ICode>();

            reinsertModels.ForEach(codeModel => codes.Add(ReInsertCode(codeModel, false)));
            // Example: the batch [C with parent P, P at top level] adds C unchecked, then adds P;
            // this check then finds P among _items and passes.
            if (codes.Where(i => i.ParentId != Guid.Empty).Any(i => _items.All(j => i.ParentId != j.Id)))
            {
                throw new ExpertEstimationException("Parent Item doesn't exist");
            }

            return codes.ToArray();
        }

        /// <summary>
        /// Checks run in this order: the id is non-empty, the id is unused, the top-level
        /// Misallocation shortcut, name uniqueness among siblings, then parent existence. The code
        /// is appended only after all of its allocations are copied, so a throw from any Add call
        /// leaves the set unchanged.
        /// </summary>
        public ICode ReInsertCode(CodeReInsertModel reinsertModel, bool checkParentExists = true)
        {
            if (reinsertModel.Id == Guid.Empty)
            {
                throw new ExpertEstimationException("Invalid Id");
            }

            if (_items.Any(i => i.Id == reinsertModel.Id))
            {
                throw new ExpertEstimationException("An existing item has the given id");
            }

            // A top-level "Misallocation" model returns the existing top-level "Misallocation"
            // code when one exists, ignoring the model's id and allocations. The array from
            // ReInsertCodes can therefore hold that existing code.
            if (reinsertModel.ParentId == Guid.Empty && reinsertModel.Name == "Misallocation")
            {
                var existingMisallocateCode = _items.FirstOrDefault(c => c.ParentId == Guid.Empty && c.Name == "Misallocation");
                if (existingMisallocateCode != null)
                {
                    return existingMisallocateCode;
                }
            }

            if (_items.Any(i => i.ParentId == reinsertModel.ParentId && i.Name == reinsertModel.Name))
            {
                throw new ExpertEstimationException(string.Format(Resources.CodeSetCodeNameDuplicateAtSameLevelFormattedString, reinsertModel.Name));
            }

            if (checkParentExists && _items.None(i => i.Id == reinsertModel.ParentId))
            {
                throw new ExpertEstimationException("Item's parent doesn't exist");
            }

            var codeToReinsert = new Entities.CodeAggregate.Code(reinsertModel.Id, reinsertModel.Name, reinsertModel.Description, reinsertModel.Quantity, reinsertModel.Unit, reinsertModel.LookUpValue, reinsertModel.ParentId);

            // Each direct schedule-item allocation is rebuilt with the id, schedule item,
            // percentage and type from the model.
            foreach (var allocation in reinsertModel.DirectScheduleItemAllocations.Select(a => new Entities.CodeAggregate.CodeDirectScheduleItemAllocation(a.Id, a.ScheduleItemId, a.AllocatedPercentage, a.AllocationType)))
            {
                codeToReinsert.AddDirectScheduleItemAllocation(allocation);
            }

            reinsertModel.OverheadCostAllocations.ForEach(o => codeToReinsert.AddOverheadCostScheduleItem(o.Key, o.Value));
            reinsertModel.GroupResourceCostEstimateLineAllocations.ForEach(grCe => grCe.Value.ForEach(allocation => codeToReinsert.AddGroupResourceCostEstimateLine(grCe.Key, allocation)));
            reinsertModel.DirectScheduleCostEstimateLineAllocations.ForEach(dCe =>
            {
                var allocation = new Entities.CodeAggregate.CodeDirectScheduleCostEstimateLineAllocation(dCe.ScheduleItemId, dCe.EstimateLineId, dCe.AllocationType);
                codeToReinsert.AddDirectCostScheduleEstimateLine(allocation);
            });
            reinsertModel.OverheadScheduleCostEstimateLineAllocations.ForEach(ohCe => ohCe.Value.ForEach(allocation => codeToReinsert.AddOverheadCostScheduleEstimateLine(ohCe.Key, allocation)));
            reinsertModel.ResourceIds.ForEach(codeToReinsert.AddResourceId);
            // Each matrix entry becomes one call per template id, paired with that entry's
            // MatrixId.
            reinsertModel.MatrixTemplateAllocations.ForEach(matrixTemplates => matrixTemplates.MatrixTemplateIds.ForEach(matrixTemplateId => codeToReinsert.AddMatrixTemplateId(matrixTemplates.MatrixId, matrixTemplateId)));
            reinsertModel.MatrixTemplateCostEstimateLineAllocations.ForEach(mtcela =>
            {
                var allocation = new Entities.CodeAggregate.CodeMatrixTemplateCostEstimateLineAllocation(mtcela.MatrixId, mtcela.MatrixTemplateId, mtcela.EstimateLineId);
                codeToReinsert.AddMatrixTemplateCostScheduleEstimateLine(allocation);
            });

            _items.Add(codeToReinsert);

            return codeToReinsert;
        }

        /// <summary>
        /// Checks only sibling-name uniqueness, not whether the parent exists. The new code gets a
        /// fresh random id, quantity 0, and empty description, unit and lookup value.
        /// </summary>
        public ICode AddCode(Guid parentId, string codeName)
        {
            if (_items.Any(c => c.ParentId == parentId && c.Name == codeName))
            {
                throw new ExpertEstimationException("This code is not unique: {0}".FormatWith(codeName));
            }

            var code = new Entities.CodeAggregate.Code(Guid.NewGuid(), codeName, string.Empty, 0, string.Empty, string.Empty, parentId);

            _items.Add(code);

            return code;
        }

        /// <summary>
        /// SingleOrDefault throws if two items share the id. An unknown id yields null, and
        /// removing null changes nothing. Codes whose ParentId points at the removed code stay in
        /// the list.
        /// </summary>
        public void DeleteCode(Guid codeId)
        {
            var codeToDelete = _items.SingleOrDefault(code => code.Id == codeId);

            _items.Remove(codeToDelete);
        }

        /// <summary>
        /// A null codeId matches no code. The failure message puts exceptionDetail after the set
        /// name and appends a space only when the detail is non-empty; for example, "in import"
        /// gives "'X' in import could not be located".
        /// </summary>
        public ICode GetCode(Guid? codeId, bool required = false, string exceptionDetail = "")
        {
            var code = Items.FirstOrDefault(i => i.Id == codeId);

            if (code == null && required)
            {
                var textAddendum = 0 < exceptionDetail.Length
                                       ? " "
                                       : "";
                throw new ExpertEstimationException($"Code with id '{codeId}' for Code Set '{Name}' {exceptionDetail}{textAddendum}could not be located");
            }

            return code;
        }
    }
}
