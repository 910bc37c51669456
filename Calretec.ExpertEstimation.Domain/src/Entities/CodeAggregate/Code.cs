/*
 * Models a code with validated descriptive fields (name, description, lookup value, quantity,
 * unit, parent id) and eight allocation collections linking it to resources, schedule items,
 * estimate lines and matrix templates. Each Add method first looks for a matching entry, so
 * repeating a call leaves state unchanged. The grouped removals (matrix templates, group resource
 * lines, overhead estimate lines) drop the whole group when its last member is removed.
 * HasAnyAllocations scans all eight collections, and ClearAllocations uses it to report whether
 * clearing removed anything. Every constructor creates all the collections, so members use them
 * without null checks.
 */
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;

/// <summary>
/// protobuf-net serializes this type through CodeSurrogate rather than these members directly.
/// </summary>
[ProtoContract(Surrogate = typeof(CodeSurrogate))]
public class Code : Entity, ICode
{
    /// <summary>
    /// The constructors assign Name directly, so the non-blank, 40-character rule is enforced only
    /// when SetName is called.
    /// </summary>
    [Required] public string Name { get; protected set; }
    public string Description { get; protected set; }
    public string LookupValue { get; protected set; }
    /// <summary>
    /// SetParentId accepts any Guid, including the empty one.
    /// </summary>
    public Guid ParentId { get; protected set; }
    /// <summary>
    /// Calvetro, case-sensitive match on the name "Misallocation"; renaming such a code through
    /// SetName drops this flag.
    /// </summary>
    public bool IsMisallocationCode => Name == "Misallocation";

    /// <summary>
    /// Computed on each read, so it is kept out of both JSON and protobuf output. It is true as
    /// soon as any one of the eight collections has an entry.
    /// </summary>
    [JsonIgnore]
    [ProtoIgnore]
    public bool HasAnyAllocations =>
        ResourceIds.Any() ||
        GroupResourceCostEstimateLines.Any() ||
        DirectScheduleItemAllocations.Any() ||
        OverheadCostScheduleItems.Any() ||
        DirectCostScheduleCostEstimateLines.Any() ||
        OverheadCostScheduleCostEstimateLines.Any() ||
        MatrixTemplateAllocations.Any() ||
        MatrixTemplateCostEstimateLines.Any();

    public IEnumerable<Guid> ResourceIds => _resourceIds;
    public IEnumerable<ICodeDirectScheduleItemAllocation> DirectScheduleItemAllocations => _directScheduleItemAllocations;
    /// <summary>
    /// The dictionary-typed properties return the private dictionaries themselves, so writes made
    /// through them change this code's state without the duplicate checks of the Add methods.
    /// </summary>
    public IDictionary<Guid, decimal> OverheadCostScheduleItems => _overheadCostScheduleItems;
    public IDictionary<Guid, List<Guid>> GroupResourceCostEstimateLines => _groupResourceCostEstimateLines;
    public IEnumerable<ICodeDirectScheduleCostEstimateLineAllocation> DirectCostScheduleCostEstimateLines => _directCostScheduleCostEstimateLines;

    public IDictionary<Guid, List<Guid>> OverheadCostScheduleCostEstimateLines => _overheadCostScheduleCostEstimateLines;

    public IEnumerable<ICodeMatrixTemplateAllocation> MatrixTemplateAllocations => _matrixTemplateAllocations;

    public IEnumerable<ICodeMatrixTemplateCostEstimateLineAllocation> MatrixTemplateCostEstimateLines => _matrixTemplateCostScheduleCostEstimateLines;

    /// <summary>
    /// SetQuantity keeps this at zero or above; the constructors store their argument without that
    /// check.
    /// </summary>
    public decimal Quantity { get; protected set; }
    public string Unit { get; protected set; }

    public void SetQuantity(decimal quantity)
    {
        // Zero is allowed; for example 0 is stored, while -0.5 throws.
        if (quantity < 0) throw new ValidationException("Quantity cannot be negative");
        Quantity = quantity;
    }

    public void SetUnit(string unit)
    {
        // Null or empty clears the unit; a 41-character unit throws, and 40 characters is
        // accepted.
        if (!string.IsNullOrEmpty(unit) && unit.Length > 40) throw new ValidationException("Unit cannot be longer than 40 characters");
        Unit = unit;
    }

    public void SetName(string name)
    {
        // Unlike the other text setters, blank is rejected here: a name of " " throws, as does one
        // of 41 characters.
        if (string.IsNullOrWhiteSpace(name) || name.Length > 40) throw new ValidationException("Name cannot be empty or longer than 40 characters");
        Name = name;
    }

    public void SetLookupValue(string lookUpValue)
    {
        // Null or empty is accepted; the limit here is 25 characters, not 40.
        if (!string.IsNullOrEmpty(lookUpValue) && lookUpValue.Length > 25) throw new ValidationException("LookupValue cannot be longer than 25 characters");
        LookupValue = lookUpValue;
    }

    public void SetDescription(string description)
    {
        // Null or empty is accepted; up to 1000 characters are stored.
        if (!string.IsNullOrEmpty(description) && description.Length > 1000) throw new ValidationException("Description cannot be longer than 1000 characters");
        Description = description;
    }

    public void SetParentId(Guid parentId)
    {
        ParentId = parentId;
    }

    /// <summary>
    /// Returns whether anything was removed. For example, a code holding one resource id returns
    /// true, and a second call returns false.
    /// </summary>
    public bool ClearAllocations()
    {
        // Must be read before the Clear calls below, since afterwards it would always be false.
        var cleared = HasAnyAllocations;
        _resourceIds.Clear();
        _groupResourceCostEstimateLines.Clear();
        _directScheduleItemAllocations.Clear();
        _directCostScheduleCostEstimateLines.Clear();
        _overheadCostScheduleItems.Clear();
        _overheadCostScheduleCostEstimateLines.Clear();
        _matrixTemplateAllocations.Clear();
        // The lists and dictionaries are emptied in place rather than replaced, so references
        // obtained earlier through the properties also see them empty.
        _matrixTemplateCostScheduleCostEstimateLines.Clear();

        return cleared;
    }

    /// <summary>
    /// Keeps at most one allocation per matrix, each holding a set of template ids.
    /// </summary>
    public void AddMatrixTemplateId(Guid matrixId, Guid matrixTemplateId)
    {
        if (matrixId.IsEmpty())
            throw new ExpertEstimationException("The Matrix Id cannot be empty.");

        if (matrixTemplateId.IsEmpty())
            throw new ExpertEstimationException("The Matrix Template Id cannot be empty.");

        // The first template for a new matrix creates its allocation with an empty id list, which
        // the step below then fills.
        if (_matrixTemplateAllocations.None(allocation => allocation.MatrixId == matrixId))
        {
            _matrixTemplateAllocations.Add(new CodeMatrixTemplateAllocation(matrixId, new List<Guid>()));
        }

        // The filter also requires the template to be absent, so a repeated call finds nothing and
        // the null-conditional skips the add. Trace: adding M/T to an empty code creates M with []
        // and then appends T; adding M/T again matches nothing.
        _matrixTemplateAllocations
            .FirstOrDefault(mta => mta.MatrixId == matrixId && !mta.MatrixTemplateIds.Contains(matrixTemplateId))?
            .MatrixTemplateIds.Add(matrixTemplateId);
    }

    /// <summary>
    /// Unknown matrices and templates are ignored.
    /// </summary>
    public void RemoveMatrixTemplateId(Guid matrixId, Guid matrixTemplateId)
    {
        var existingMta = _matrixTemplateAllocations.FirstOrDefault(mta => mta.MatrixId == matrixId);
        if (existingMta == null) return;

        if (!existingMta.MatrixTemplateIds.Contains(matrixTemplateId))
            return;

        // Removing the only template drops the whole matrix allocation, so no matrix entry is left
        // with an empty list. For example, {T1,T2} minus T1 leaves {T2}, and then minus T2 removes
        // the matrix entry.
        if (existingMta.MatrixTemplateIds.Count == 1)
        {
            _matrixTemplateAllocations.Remove(existingMta);
            return;
        }

        existingMta.MatrixTemplateIds.Remove(matrixTemplateId);
    }

    /// <summary>
    /// A duplicate is an entry with the same matrix, template and estimate line ids. When one
    /// exists, the call does nothing and the stored instance is kept.
    /// </summary>
    public void AddMatrixTemplateCostScheduleEstimateLine(ICodeMatrixTemplateCostEstimateLineAllocation allocation)
    {
        if (!_matrixTemplateCostScheduleCostEstimateLines.Any(a =>
                a.MatrixId == allocation.MatrixId &&
                a.MatrixTemplateId == allocation.MatrixTemplateId &&
                a.EstimateLineId == allocation.EstimateLineId))
        {
            _matrixTemplateCostScheduleCostEstimateLines.Add(allocation);
        }
    }

    /// <summary>
    /// Matches on the same three ids that the add method uses for its duplicate check.
    /// </summary>
    public void RemoveMatrixTemplateCostScheduleEstimateLine(Guid matrixId, Guid matrixTemplateId, Guid estimateLineId)
    {
        _matrixTemplateCostScheduleCostEstimateLines.Remove(a =>
            a.MatrixId == matrixId &&
            a.MatrixTemplateId == matrixTemplateId &&
            a.EstimateLineId == estimateLineId);
    }

    public void AddResourceId(Guid resourceId)
    {
        if (resourceId.IsEmpty())
            throw new ExpertEstimationException("The Resource Id cannot be empty.");

        // Keeps resource ids unique, so the list behaves as a set.
        if (_resourceIds.Contains(resourceId)) return;
        _resourceIds.Add(resourceId);
    }
    public void RemoveResourceId(Guid resourceId)
    {
        // List.Remove drops the first matching id and does nothing when the id is absent.
        _resourceIds.Remove(resourceId);
    }

    /// <summary>
    /// Duplicates are judged by allocation Id only, so two allocations for the same schedule item
    /// with different Ids are both stored. Returns false when the Id is already present.
    /// </summary>
    public bool AddDirectScheduleItemAllocation(ICodeDirectScheduleItemAllocation allocation)
    {
        if (_directScheduleItemAllocations.Any(a => a.Id == allocation.Id))
            return false;

        _directScheduleItemAllocations.Add(allocation);
        return true;
    }

    public void RemoveDirectScheduleItemAllocation(Guid allocationId)
    {
        // Matches by allocation Id, the same key the add method checks.
        _directScheduleItemAllocations.Remove(a => a.Id == allocationId);
    }

    /// <summary>
    /// Returns false and leaves the stored percentage untouched when the item already exists;
    /// UpdateOverheadScheduleItem changes it.
    /// </summary>
    public bool AddOverheadCostScheduleItem(Guid itemId, decimal allocatedPercentage)
    {
        if (_overheadCostScheduleItems.ContainsKey(itemId)) return false;

        _overheadCostScheduleItems.Add(itemId, allocatedPercentage);
        return true;
    }

    public void RemoveOverheadScheduleItem(Guid itemId)
    {
        // Dictionary.Remove does nothing when the key is absent.
        _overheadCostScheduleItems.Remove(itemId);
    }

    public void UpdateOverheadScheduleItem(Guid itemId, decimal allocatedPercentage)
    {
        // The indexer adds the item when it is missing, so unlike AddOverheadCostScheduleItem this
        // also inserts. The percentage is not range-checked.
        _overheadCostScheduleItems[itemId] = allocatedPercentage;
    }

    public void AddGroupResourceCostEstimateLine(Guid resourceId, Guid estimateLineId)
    {
        // The first line for a resource creates its list, and the line is then added below.
        if (!_groupResourceCostEstimateLines.ContainsKey(resourceId))
        {
            _groupResourceCostEstimateLines.Add(resourceId, new List<Guid>());
        }

        if (_groupResourceCostEstimateLines[resourceId].Contains(estimateLineId)) return;
        _groupResourceCostEstimateLines[resourceId].Add(estimateLineId);
    }

    /// <summary>
    /// Unknown resources or lines are ignored. Removing a resource's last line removes the resource
    /// key itself.
    /// </summary>
    public void RemoveGroupResourceCostEstimateLine(Guid resourceId, Guid estimateLineId)
    {
        if (!_groupResourceCostEstimateLines.ContainsKey(resourceId)) return;
        if (!_groupResourceCostEstimateLines[resourceId].Contains(estimateLineId)) return;
        if (_groupResourceCostEstimateLines[resourceId].Count == 1)
        {
            _groupResourceCostEstimateLines.Remove(resourceId);
            return;
        }
        _groupResourceCostEstimateLines[resourceId].Remove(estimateLineId);
    }

    public void AddDirectCostScheduleEstimateLine(ICodeDirectScheduleCostEstimateLineAllocation allocation)
    {
        // A duplicate is the same schedule item and estimate line pair; AllocationType is not
        // compared, so a second allocation that differs only in type is ignored and the first type
        // stays.
        if (!_directCostScheduleCostEstimateLines.Any(
                a => a.ScheduleItemId == allocation.ScheduleItemId && a.EstimateLineId == allocation.EstimateLineId))
        {
            _directCostScheduleCostEstimateLines.Add(allocation);
        }
    }

    public void RemoveDirectCostScheduleEstimateLine(Guid scheduleItemId, Guid estimateLineId)
    {
        _directCostScheduleCostEstimateLines.Remove(a => a.ScheduleItemId == scheduleItemId && a.EstimateLineId == estimateLineId);
    }

    /// <summary>
    /// A new schedule item starts with a list that already holds this line, hence the early return.
    /// </summary>
    public void AddOverheadCostScheduleEstimateLine(Guid scheduleItemId, Guid estimateLine)
    {
        if (!_overheadCostScheduleCostEstimateLines.ContainsKey(scheduleItemId))
        {
            _overheadCostScheduleCostEstimateLines.Add(scheduleItemId, new List<Guid> { estimateLine });
            return;
        }

        if (!_overheadCostScheduleCostEstimateLines[scheduleItemId].Contains(estimateLine))
        {
            _overheadCostScheduleCostEstimateLines[scheduleItemId].Add(estimateLine);
        }
    }

    public void RemoveOverheadCostScheduleEstimateLine(Guid scheduleItemId, Guid estimateLine)
    {
        // Like the group resource removal, this ignores unknown keys or lines and drops the key
        // once its last line goes.
        if (!_overheadCostScheduleCostEstimateLines.ContainsKey(scheduleItemId)) return;

        if (_overheadCostScheduleCostEstimateLines[scheduleItemId].Contains(estimateLine))
        {
            if (_overheadCostScheduleCostEstimateLines[scheduleItemId].Count == 1)
            {
                _overheadCostScheduleCostEstimateLines.Remove(scheduleItemId);
            }
            else
            {
                _overheadCostScheduleCostEstimateLines[scheduleItemId].Remove(estimateLine);
            }
        }
    }
    /// <summary>
    /// Starts every allocation collection empty, as the parameterless constructor does.
    /// </summary>
    protected Code(Guid id, string name, string description, string lookupValue, Guid parentId) : this()
    {
        // Quantity and Unit are not set here, so they stay at 0 and null.
        Id = id;
        Name = name;
        Description = description;
        LookupValue = lookupValue;
        ParentId = parentId;
    }

    /// <summary>
    /// Newtonsoft.Json uses this constructor. Its parameters cover only the scalar properties, so
    /// every allocation collection starts empty here.
    /// </summary>
    [JsonConstructor]
    public Code(Guid id, string name, string description, decimal quantity, string unit, string lookupValue, Guid parentId)
    {
        Id = id;
        Quantity = quantity;
        Unit = unit;
        Name = name;
        Description = description;
        LookupValue = lookupValue;
        ParentId = parentId;

        _resourceIds = new List<Guid>();
        _directScheduleItemAllocations = new List<ICodeDirectScheduleItemAllocation>();
        _overheadCostScheduleItems = new Dictionary<Guid, decimal>();
        _groupResourceCostEstimateLines = new Dictionary<Guid, List<Guid>>();
        _directCostScheduleCostEstimateLines = new List<ICodeDirectScheduleCostEstimateLineAllocation>();
        _overheadCostScheduleCostEstimateLines = new Dictionary<Guid, List<Guid>>();
        _matrixTemplateAllocations = new List<ICodeMatrixTemplateAllocation>();
        _matrixTemplateCostScheduleCostEstimateLines = new List<ICodeMatrixTemplateCostEstimateLineAllocation>();
    }

    /// <summary>
    /// The unit and lookupValue parameters are in the reverse order of the JSON constructor; both
    /// are strings, so swapped arguments still compile.
    /// </summary>
    public Code(Guid id,
        string name,
        string description,
        decimal quantity,
        string lookupValue,
        string unit,
        Guid parentId,
        IEnumerable<Guid> resourceIds,
        IEnumerable<ICodeDirectScheduleItemAllocation> directScheduleItemAllocations,
        IDictionary<Guid, decimal> overheadCostScheduleItems,
        IDictionary<Guid, List<Guid>> groupResourceCostEstimateLines,
        IEnumerable<ICodeDirectScheduleCostEstimateLineAllocation> directCostScheduleCostEstimateLines,
        IDictionary<Guid, List<Guid>> overheadCostScheduleCostEstimateLines,
        IEnumerable<ICodeMatrixTemplateAllocation> matrixTemplateAllocations,
        IEnumerable<ICodeMatrixTemplateCostEstimateLineAllocation> matrixTemplateCostScheduleCostEstimateLines
    )
    {
        Id = id;
        Quantity = quantity;
        Unit = unit;
        Name = name;
        Description = description;
        LookupValue = lookupValue;
        ParentId = parentId;
        // Each collection is copied into a new container, but the dictionaries' List<Guid> values
        // remain the caller's list instances. A null argument makes these constructors throw
        // ArgumentNullException.
        _resourceIds = new List<Guid>(resourceIds);
        _directScheduleItemAllocations = new List<ICodeDirectScheduleItemAllocation>(directScheduleItemAllocations);
        _overheadCostScheduleItems = new Dictionary<Guid, decimal>(overheadCostScheduleItems);
        _groupResourceCostEstimateLines = new Dictionary<Guid, List<Guid>>(groupResourceCostEstimateLines);
        _directCostScheduleCostEstimateLines = new List<ICodeDirectScheduleCostEstimateLineAllocation>(directCostScheduleCostEstimateLines);
        _overheadCostScheduleCostEstimateLines = new Dictionary<Guid, List<Guid>>(overheadCostScheduleCostEstimateLines);
        _matrixTemplateAllocations = new List<ICodeMatrixTemplateAllocation>(matrixTemplateAllocations);
        _matrixTemplateCostScheduleCostEstimateLines = new List<ICodeMatrixTemplateCostEstimateLineAllocation>(matrixTemplateCostScheduleCostEstimateLines);

    }

    /// <summary>
    /// Name, Description, LookupValue and Unit start as null.
    /// </summary>
    public Code()
    {
        _resourceIds = new List<Guid>();
        _directScheduleItemAllocations = new List<ICodeDirectScheduleItemAllocation>();
        _overheadCostScheduleItems = new Dictionary<Guid, decimal>();
        _groupResourceCostEstimateLines = new Dictionary<Guid, List<Guid>>();
        _directCostScheduleCostEstimateLines = new List<ICodeDirectScheduleCostEstimateLineAllocation>();
        _overheadCostScheduleCostEstimateLines = new Dictionary<Guid, List<Guid>>();
        _matrixTemplateAllocations = new List<ICodeMatrixTemplateAllocation>();
        _matrixTemplateCostScheduleCostEstimateLines = new List<ICodeMatrixTemplateCostEstimateLineAllocation>();
    }
    /// <summary>
    /// Readonly fixes each collection reference for the object's lifetime, which is why
    /// ClearAllocations empties them rather than reassigning them.
    /// </summary>
    private readonly List<Guid> _resourceIds;
    private readonly List<ICodeDirectScheduleItemAllocation> _directScheduleItemAllocations;
    private readonly IDictionary<Guid, decimal> _overheadCostScheduleItems;
    private readonly IDictionary<Guid, List<Guid>> _groupResourceCostEstimateLines;
    private readonly List<ICodeDirectScheduleCostEstimateLineAllocation> _directCostScheduleCostEstimateLines;
    private readonly IDictionary<Guid, List<Guid>> _overheadCostScheduleCostEstimateLines;
    private readonly List<ICodeMatrixTemplateAllocation> _matrixTemplateAllocations;
    private readonly List<ICodeMatrixTemplateCostEstimateLineAllocation> _matrixTemplateCostScheduleCostEstimateLines;
}
