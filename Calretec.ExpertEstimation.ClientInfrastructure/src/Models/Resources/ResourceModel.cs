/*
 * Holds one project resource on the client side: it is filled from a ResourceDto and then
 * refreshed with calculation results and in-project usage figures. The ResourceDto overload of
 * UpdateFromDto copies the resource's own fields and rebuilds its units-per-unit list, user column
 * values and carbon allocations. Unless asked to skip, it then passes the nested result and usage
 * objects to the other two overloads. The usage overload compares each incoming figure with the
 * current one and reports whether anything changed. Small setters let callers change single fields
 * after loading.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources
{
    public class ResourceModel : IResourceModel
    {
        /// <summary>
        /// Set only by the DTO constructor; the parameterless constructor leaves it as Guid.Empty.
        /// </summary>
        private readonly Guid _currentProjectId;
        /// <summary>
        /// Backing list behind CostEstimateLineSummaryModels; its contents are replaced as a whole
        /// each time a non-null ResourceResultDto is applied.
        /// </summary>
        private readonly List<CostEstimateLineSummaryModel> _costEstimateLineSummaryModel = new List<CostEstimateLineSummaryModel>();

        /// <summary>
        /// Used for a resource created in the client: it gets a fresh random id, and its
        /// collections start empty rather than null.
        /// </summary>
        public ResourceModel()
        {
            Id = Guid.NewGuid();
            WasManuallyCreated = true;
            ChildResourceIds = new HashSet<Guid>();
            ResourceUsage = new();
        }

        public ResourceModel(
            Guid currentProjectId,
            ResourceDto resource,
            bool isLinkedResource)
        {
            _currentProjectId = currentProjectId;
            // UpdateFromDto below resets this to false, so a resource built from a DTO ends up not
            // marked as manually created.
            WasManuallyCreated = true;
            ChildResourceIds = new HashSet<Guid>();
            // Stays as this empty instance when the DTO has no ResourceResult, because the result
            // overload returns early on null.
            ResourceUsage = new();
            UpdateFromDto(resource);

            // Set after the update because UpdateFromDto does not touch IsLinkedResource.
            IsLinkedResource = isLinkedResource;
        }

        public Guid ProjectId { get; set; }

        public string ProjectName { get; set; }

        public bool WasManuallyCreated { get; set; }

        /// <summary>
        /// Starts at 0 so the usage update's comparison has a base: a fresh model fed a null
        /// UseInProject reads it as 0 and reports no change.
        /// </summary>
        public decimal? UseInProject { get; set; } = 0M;

        public decimal? ValueInProject { get; set; } = 0M;

        /// <summary>
        /// Get-only; the list is cleared and refilled in place rather than replaced.
        /// </summary>
        public List<ResourceUnitPerUnitModel> UnitsPerUnit { get; } = [];

        public Guid Id { get; set; }

        public virtual decimal CalculatedRate { get; set; }

        public ResourceUsage ResourceUsage { get; private set; }

        public IEnumerable<CostEstimateLineSummaryModel> CostEstimateLineSummaryModels => _costEstimateLineSummaryModel;

        public ISet<Guid> ChildResourceIds { get; set; }

        [Required]
        [StringLength(255)]
        public string Name { get; set; }

        public string ResourceName => Name;

        public string Code { get; set; }

        public string Description { get; set; }

        public ResourceType ResourceType { get; set; }

        public string Unit { get; set; }

        public decimal? LabourTotal { get; set; }

        public decimal? MaterialTotal { get; set; }

        public decimal? PlantTotal { get; set; }

        public decimal? SubcontractTotal { get; set; }

        public decimal? OtherTotal { get; set; }

        /// <summary>
        /// Date when the rate was last changed.
        /// </summary>
        public DateTimeOffset? RateLastChanged { get; protected set; }
        public decimal? BaseRate { get; set; }

        public decimal? SellRate { get; set; }

        public decimal? AppliedFactor { get; set; }

        public decimal? TaxImpost { get; set; }

        public decimal RateAdjustment { get; set; }

        public decimal? BaseQuantity { get; set; }
        public decimal? OriginalQuantity { get; set; }

        public decimal? EscalationValue { get; set; }

        public decimal? ValueInProjectIncEscalation { get; set; }

        public string Supplier { get; set; }

        public ResourceState State { get; set; }

        public string AutomaticFormula { get; set; }

        public Guid FolderId { get; set; }

        public bool IsLinkedResource { get; set; }

        public string FolderPath { get; set; }

        public bool IsGroupResource { get; set; }

        public bool IsEligibleForProrata { get; set; }

        /// <summary>
        /// The inverse of IsGroupResource, so each resource is either a base resource or a group
        /// resource.
        /// </summary>
        public bool IsBaseResource => !IsGroupResource;

        public Guid? QuoteComparisonId { get; set; }

        public string CurrencyCode { get; set; }

        public bool IsQuotedRate { get; set; }

        public decimal? UnitsPerDay { get; set; }

        /// <summary>
        /// Get-only like UnitsPerUnit; UpdateUserColumnValues clears and refills it.
        /// </summary>
        public Dictionary<Guid, string> UserColumnValues { get; } = [];

        public bool IsLocked { get; set; }

        public string LockedBy { get; set; }

        /// <summary>
        /// Locking uses the resource id as its record id.
        /// </summary>
        public Guid LockRecordId => Id;

        public Guid? ResourceTemplateId { get; set; }

        public decimal? ResourceCalculationResult { get; set; }

        public DurationPeriodLength? DurationType { get; set; }


        /// <summary>
        /// Hides the duration type while no duration is set, so a stored type is not shown alone.
        /// </summary>
        public DurationPeriodLength? ViewDurationType => Duration.HasValue ? DurationType : null;
        public decimal? Duration { get; set; }

        public ExcelCellIdentifier BaseRateExcelCellIdentifier { get; private set; }

        public ExcelCellIdentifier SellRateExcelCellIdentifier { get; private set; }

        public ProjectSource ProjectSource { get; set; }

        public string[] WarningMessages { get; set; }

        /// <summary>
        /// Never null: it starts empty, and UpdateCarbonProfileAllocations turns a null input into
        /// an empty array.
        /// </summary>
        public CarbonProfileAllocationModel[] CarbonProfileAllocations { get; private set; } = Array.Empty<CarbonProfileAllocationModel>();

        public Dictionary<Guid, decimal> CarbonFactorUsage { get; set; }

        public void SetName(string newName)
        {
            Name = newName;
        }

        public void AddResourceUnitPerUnit(UnitPerUnitDto unitDto)
        {
            UnitsPerUnit.Add(CreateResourceUnitPerUnitModelFromDto(unitDto));
        }

        public void RemoveResourceUnitPerUnit(Guid unitId)
        {
            UnitsPerUnit.Remove(u => u.Id == unitId);
        }

        public void SetResourceTemplateId(Guid? resourceTemplateId)
        {
            ResourceTemplateId = resourceTemplateId;
        }

        public void SetDurationType(DurationPeriodLength durationPeriodLength)
        {
            DurationType = durationPeriodLength;
        }

        public void SetDuration(decimal? duration)
        {
            Duration = duration;
        }

        public void SetBaseRateExcelCellIdentifier(ExcelCellIdentifier excelCellIdentifier)
        {
            BaseRateExcelCellIdentifier = excelCellIdentifier;
        }

        public void SetSellRateExcelCellIdentifier(ExcelCellIdentifier excelCellIdentifier)
        {
            SellRateExcelCellIdentifier = excelCellIdentifier;
        }

        public void SetResourceProjectSource(ProjectSource projectSource)
        {
            ProjectSource = projectSource;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Orders resources by Name with an ordinal, case-sensitive comparison. An argument that is
        /// not a ResourceModel throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            var binding = (ResourceModel)obj;
            return string.Compare(
                Name,
                binding.Name,
                StringComparison.Ordinal);
        }

        /// <summary>
        /// Changes only BaseQuantity; OriginalQuantity keeps the value loaded from the DTO.
        /// </summary>
        public void SetQuantity(decimal? quantity)
        {
            BaseQuantity = quantity;
        }

        public void SetResourceUnitPerUnit(Guid unitId, string unit)
        {
            // SingleOrDefault returns null when no entry has the id, so the call does nothing. It
            // throws InvalidOperationException if two entries share the id. The same holds for the
            // multiplier and comment setters below.
            UnitsPerUnit.SingleOrDefault(u => u.Id == unitId)?.SetUnit(unit);
        }

        public void SetResourceUnitPerUnitMultiplier(Guid unitId, decimal multiplier)
        {
            UnitsPerUnit.SingleOrDefault(u => u.Id == unitId)?.SetMultiplier(multiplier);
        }

        public void SetResourceUnitPerUnitComment(Guid unitId, string comment)
        {
            UnitsPerUnit.SingleOrDefault(u => u.Id == unitId)?.SetComment(comment);
        }

        public void UpdateFromDto(
            ResourceDto resource,
            bool ignoreCalculationResults = false)
        {
            // The id is taken from the DTO, so a model built this way keeps the server's identity.
            Id = resource.Id;
            WasManuallyCreated = false;
            Name = resource.Name;
            Code = resource.Code;
            Unit = resource.Unit;
            BaseRate = resource.BaseRate;
            SellRate = resource.SellRate;
            RateAdjustment = resource.RateAdjustment;
            BaseQuantity = resource.BaseQuantity;
            // Captures the loaded quantity separately, so later SetQuantity calls can be compared
            // against it.
            OriginalQuantity = resource.BaseQuantity;
            ChildResourceIds = new HashSet<Guid>();
            Description = resource.Description;
            AutomaticFormula = resource.AutomaticFormula;
            IsGroupResource = resource.IsGroupResource;
            IsEligibleForProrata = resource.IsEligibleForProrata;
            AppliedFactor = resource.AppliedFactor;
            TaxImpost = resource.TaxImpost;
            State = resource.State;
            Supplier = resource.Supplier;
            QuoteComparisonId = resource.QuotaComparisonId;
            CurrencyCode = resource.CurrencyCode;
            IsQuotedRate = resource.IsQuotedRate;
            // Group resources get no units per day. Base resources default to 1.0 when the DTO has
            // none; for example, null gives 1.0 and 8 stays 8.
            UnitsPerDay = resource.IsGroupResource
                ? null
                : resource.UnitsPerDay ?? 1.0M;
            ResourceType = resource.ResourceType;
            FolderId = resource.ResourceFolderId;
            ResourceTemplateId = resource.ResourceTemplateId;
            ProjectId = resource.ProjectId;
            ProjectName = resource.ProjectName;
            Duration = resource.Duration;
            DurationType = resource.DurationType;
            // The policy messages are copied into a new array for this model.
            WarningMessages = resource.PolicyValidationMessages.ToArray();
            SetBaseRateExcelCellIdentifier(resource.BaseRateExcelCellIdentifier);
            SetSellRateExcelCellIdentifier(resource.SellRateExcelCellIdentifier);
            ProjectSource = resource.ProjectSource;
            // A null id list from the DTO becomes an empty set, so ChildResourceIds is never null
            // after an update.
            ChildResourceIds = new HashSet<Guid>(resource.ChildResourceIds ?? new List<Guid>());
            // A null list leaves the existing units per unit untouched rather than clearing them.
            UpdateUnitsPerUnit(resource.UnitsPerUnit);
            UpdateUserColumnValues(resource.UserColumnValues);
            UpdateCarbonProfileAllocations(resource.CarbonProfileAllocations);

            // Callers that pass true keep the previously applied rates, usage and totals, and only
            // the resource's own fields are refreshed.
            if (ignoreCalculationResults)
            {
                return;
            }

            // Overload resolution picks the result and usage overloads by argument type. A null
            // nested object leaves that part of the model as it was.
            UpdateFromDto(resource.ResourceResult, true);
            UpdateFromDto(resource.ResourceUseInProject, true);
        }

        /// <summary>
        /// Rebuilds the allocation array from the DTOs, or empties it for null input.
        /// </summary>
        public void UpdateCarbonProfileAllocations(CarbonProfileAllocationDto[] carbonProfileAllocations)
        {
            if (carbonProfileAllocations == null)
            {
                CarbonProfileAllocations = Array.Empty<CarbonProfileAllocationModel>();
                return;
            }

            CarbonProfileAllocations = CarbonProfileAllocationModel.Create(carbonProfileAllocations);
        }

        /// <summary>
        /// Replaces the list wholesale: entries keep the DTO ids, so later edits by id through
        /// SetResourceUnitPerUnit find them.
        /// </summary>
        private void UpdateUnitsPerUnit(IEnumerable<UnitPerUnitDto> unitsPerUnit)
        {
            if (unitsPerUnit == null)
            {
                return;
            }

            UnitsPerUnit.Clear();
            UnitsPerUnit.AddRange(unitsPerUnit.Select(CreateResourceUnitPerUnitModelFromDto));
        }

        /// <summary>
        /// Maps each DTO field straight into the model's constructor, which sets them without
        /// raising property-change notifications.
        /// </summary>
        private static ResourceUnitPerUnitModel CreateResourceUnitPerUnitModelFromDto(UnitPerUnitDto unitDto)
        {
            return new ResourceUnitPerUnitModel(unitDto.Id, unitDto.Unit, unitDto.UnitMultiplier, unitDto.Comment);
        }

        /// <summary>
        /// Null input keeps the current values. Otherwise every existing entry is dropped before
        /// the new ones are added, so keys absent from the input disappear.
        /// </summary>
        public void UpdateUserColumnValues(Dictionary<Guid, string> userColumnValues)
        {
            if (userColumnValues == null)
            {
                return;
            }

            UserColumnValues.Clear();
            UserColumnValues.AddRange(userColumnValues);
        }

        /// <summary>
        /// Applies calculated figures: the rate, usage, last rate change, calculation result and
        /// carbon factor usage are overwritten. Each line summary DTO is then wrapped in a new
        /// CostEstimateLineSummaryModel.
        /// </summary>
        public void UpdateFromDto(
            ResourceResultDto resourceResult,
            bool preventNotify = false)
        {
            if (resourceResult == null)
            {
                return;
            }

            CalculatedRate = resourceResult.CalculatedRate;
            ResourceUsage = resourceResult.ResourceUsage;
            RateLastChanged = resourceResult.RateLastChanged;
            ResourceCalculationResult = resourceResult.ResourceCalculationResult;
            CarbonFactorUsage = resourceResult.CarbonFactorUsage;

            _costEstimateLineSummaryModel.ReplaceWith(
                resourceResult
                    .CostEstimateLineSummaries
                    .Select(i => new CostEstimateLineSummaryModel(i)));
        }

        /// <summary>
        /// Returns true when any in-project figure or per-type total differs from the current
        /// value, and false for a null DTO. Null figures are read as 0 before comparing. For
        /// example, a current ValueInProject of 0 and an incoming null is no change, while 0
        /// against 12.5 sets 12.5 and returns true.
        /// </summary>
        public bool UpdateFromDto(
            ResourceUseInProjectDto useInProjectDto,
            bool preventNotify = false)
        {
            if (useInProjectDto == null)
            {
                return false;
            }

            var hasChanged = false;
            var useInProject = useInProjectDto.UseInProject ?? 0M;
            var valueInProject = useInProjectDto.ValueInProject ?? 0M;
            var escalationValueInProject = useInProjectDto.EscalationValue ?? 0M;
            var valueInProjectIncEscalation =
            useInProjectDto.ValueInProjectIncEscalation ?? 0M;

            if (UseInProject != useInProject)
            {
                UseInProject = useInProject;
                hasChanged = true;
            }

            if (ValueInProject != valueInProject)
            {
                ValueInProject = valueInProject;
                hasChanged = true;
            }

            if (EscalationValue != escalationValueInProject)
            {
                EscalationValue = escalationValueInProject;
                hasChanged = true;
            }

            if (ValueInProjectIncEscalation != valueInProjectIncEscalation)
            {
                ValueInProjectIncEscalation = valueInProjectIncEscalation;
                hasChanged = true;
            }

            // The update call sits on the left of the bitwise or, so every type total is applied
            // even after an earlier field has already changed.
            hasChanged =
                UpdateResourceTypeTotal(ResourceType.Labour,
                    useInProjectDto.ResourceTypeTotals,
                    (m, v) =>
                                {
                                    // Nullable comparison: null equals null, so a total that stays
                                    // missing counts as no change.
                                    if (m.LabourTotal == v)
                                    {
                                        return false;
                                    }

                                    m.LabourTotal = v;
                                    return true;
                                })
                    | hasChanged;


            hasChanged =
                UpdateResourceTypeTotal(ResourceType.Material,
                    useInProjectDto.ResourceTypeTotals,
                    (m, v) =>
                {
                    if (m.MaterialTotal == v)
                    {
                        return false;
                    }

                    m.MaterialTotal = v;
                    return true;
                })
                | hasChanged;

            hasChanged =
                UpdateResourceTypeTotal(ResourceType.Plant,
                    useInProjectDto.ResourceTypeTotals,
                    (m, v) =>
                {
                    if (m.PlantTotal == v)
                    {
                        return false;
                    }

                    m.PlantTotal = v;
                    return true;
                })
                | hasChanged;

            hasChanged =
                UpdateResourceTypeTotal(ResourceType.Subcontract,
                    useInProjectDto.ResourceTypeTotals,
                    (m, v) =>
                {
                    if (m.SubcontractTotal == v)
                    {
                        return false;
                    }

                    m.SubcontractTotal = v;
                    return true;
                })
                | hasChanged;

            hasChanged =
                UpdateResourceTypeTotal(ResourceType.Other,
                    useInProjectDto.ResourceTypeTotals,
                    (m, v) =>
                {
                    if (m.OtherTotal == v)
                    {
                        return false;
                    }

                    m.OtherTotal = v;
                    return true;
                })
                | hasChanged;

            return hasChanged;
        }

        /// <summary>
        /// Looks up one resource type's total and hands it, with this model, to the lambda that
        /// compares and stores it. A null dictionary returns false without calling the lambda, so
        /// all five totals keep their previous values.
        /// </summary>
        private bool UpdateResourceTypeTotal(
            ResourceType resType,
            IDictionary<ResourceType, decimal?> resourceTypeTotals,
            Func<ResourceModel, decimal?, bool> validatePropertyUpdateFunc)
        {
            if (resourceTypeTotals == null)
            {
                return false;
            }

            var value = resourceTypeTotals.GetValueOrDefault(resType);
            return validatePropertyUpdateFunc(this, value);
        }

        /// <summary>
        /// Its parameters mirror the three-argument constructor, so an instance built through it
        /// runs that constructor's DTO load.
        /// </summary>
        public delegate ResourceModel Factory(
            Guid currentProjectId, ResourceDto resource, bool isLinkedResource);
    }
}
