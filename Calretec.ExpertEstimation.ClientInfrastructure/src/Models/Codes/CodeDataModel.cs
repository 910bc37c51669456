/*
 * Holds one code of a code set: its identity, its place under a parent, its descriptive fields,
 * and many allocation and usage collections that tie it to resources, schedule items, cost
 * estimate lines and matrix templates. The constructor assigns every argument as given, except six
 * collections that it copies into new instances, so the caller's list or dictionary can change
 * without affecting this model. The other collections are stored by reference and are shared with
 * the caller. HasAllocations reads eight of the allocation collections to tell whether anything is
 * allocated to the code.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;

using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

public class CodeDataModel : ICodeBase
{
	/// <summary>
	/// Every collection argument must be non-null: the copying constructors throw on null, and
	/// HasAllocations calls Any() on most of the others.
	/// </summary>
	public CodeDataModel(
		Guid id,
		Guid codeSetId,
		CodeType codeType,
		Guid parentId,
		string name,
		string description,
		decimal quantity,
		string unit,
		string lookupValue,
		List<Guid> allocatedResourceIds,
		List<CodeScheduleItemAllocationDataModel> directScheduleItemAllocations,
		Dictionary<Guid, decimal> allocatedOverheadCostScheduleItems,
		List<DirectScheduleCostEstimateLineAllocationForCodeDataModel> directScheduleCostEstimateLineAllocations,
		Dictionary<Guid, List<Guid>> overheadScheduleCostEstimateLineAllocations,
		Dictionary<Guid, List<Guid>> groupResourceCostEstimateLineAllocations,
		List<MatrixTemplateCodeAllocationDataModel> allocatedMatrixTemplateIds,
		List<MatrixTemplateCostEstimateLineAllocationForCodeDataModel> matrixTemplateCostEstimateLineAllocations,
		ResourceUsageDataModel resourceUsage,
		Dictionary<Guid, decimal> carbonFactorUsage,
		Dictionary<ResourceType, decimal> resourceTypeAmountAllocated,
		Dictionary<ResourceType, decimal> escalationTotalPerResourceType,
		Dictionary<Guid, ResourceUsageDataModel> resourceUsagePerScheduleItem,
		Dictionary<Guid, decimal> incomePerScheduleItem,
		decimal income)
	{
		Id = id;
		CodeSetId = codeSetId;
		CodeType = codeType;
		ParentId = parentId;
		Name = name;
		Description = description;
		Quantity = quantity;
		Unit = unit;
		LookupValue = lookupValue;
		DirectScheduleCostEstimateLineAllocations = directScheduleCostEstimateLineAllocations;
		// Shallow copies: for the Dictionary<Guid, List<Guid>> copies below, the inner lists are
		// still shared with the caller's dictionary.
		AllocatedResourceIds = new(allocatedResourceIds);
		// Stored by reference, so later edits to the caller's list show up here and the reverse.
		DirectScheduleItemAllocations = directScheduleItemAllocations;
		AllocatedOverheadCostScheduleItems = allocatedOverheadCostScheduleItems;
		OverheadScheduleCostEstimateLineAllocations = new(overheadScheduleCostEstimateLineAllocations);
		GroupResourceCostEstimateLineAllocations = new(groupResourceCostEstimateLineAllocations);
		AllocatedMatrixTemplateIds = allocatedMatrixTemplateIds;
		MatrixTemplateCostEstimateLineAllocations = matrixTemplateCostEstimateLineAllocations;
		ResourceUsage = resourceUsage;
		CarbonFactorUsage = carbonFactorUsage;
		ResourceUsagePerScheduleItem = resourceUsagePerScheduleItem;
		IncomePerScheduleItem = new(incomePerScheduleItem);
		ResourceTypeAmountAllocated = new(resourceTypeAmountAllocated);
		EscalationTotalPerResourceType = new(escalationTotalPerResourceType);
		Income = income;
	}

	public Guid Id { get; }
	public Guid CodeSetId { get; }
	public Guid ParentId { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }
	public decimal Quantity { get; set; }
	public string Unit { get; set; }
	public string LookupValue { get; set; }
	/// <summary>
	/// Get-only, but the list itself can still be changed in place, which changes HasAllocations.
	/// </summary>
	public List<Guid> AllocatedResourceIds { get; }
	public List<CodeScheduleItemAllocationDataModel> DirectScheduleItemAllocations { get; set; }
	public Dictionary<Guid, decimal> AllocatedOverheadCostScheduleItems { get; set; }
	public Dictionary<Guid, List<Guid>> GroupResourceCostEstimateLineAllocations { get; set; }
	public List<DirectScheduleCostEstimateLineAllocationForCodeDataModel> DirectScheduleCostEstimateLineAllocations { get; set; }
	public Dictionary<Guid, List<Guid>> OverheadScheduleCostEstimateLineAllocations { get; set; }
	public List<MatrixTemplateCodeAllocationDataModel> AllocatedMatrixTemplateIds { get; }
	public List<MatrixTemplateCostEstimateLineAllocationForCodeDataModel> MatrixTemplateCostEstimateLineAllocations { get; set; }
	public Dictionary<ResourceType, decimal> ResourceTypeAmountAllocated { get; }
	public Dictionary<ResourceType, decimal> EscalationTotalPerResourceType { get; }
	public decimal Income { get; set; }
	public ResourceUsageDataModel ResourceUsage { get; set; }
	public Dictionary<Guid, decimal> CarbonFactorUsage { get; set; }
	public Dictionary<Guid, ResourceUsageDataModel> ResourceUsagePerScheduleItem { get; set; }
	public Dictionary<Guid, decimal> IncomePerScheduleItem { get; }
	/// <summary>
	/// Only the constructor assigns this.
	/// </summary>
	public CodeType CodeType { get; private set; }

	/// <summary>
	/// True as soon as any one of the eight allocation collections has an entry, checked left to
	/// right with short-circuit. A code with only ResourceUsage, CarbonFactorUsage or income data
	/// counts as having no allocations. A settable collection that has been set to null throws
	/// here.
	/// </summary>
	public bool HasAllocations =>
		AllocatedResourceIds.Any() ||
		GroupResourceCostEstimateLineAllocations.Any() ||
		DirectScheduleItemAllocations.Any() ||
		DirectScheduleCostEstimateLineAllocations.Any() ||
		AllocatedOverheadCostScheduleItems.Any() ||
		OverheadScheduleCostEstimateLineAllocations.Any() ||
		AllocatedMatrixTemplateIds.Any() ||
		MatrixTemplateCostEstimateLineAllocations.Any();
}
