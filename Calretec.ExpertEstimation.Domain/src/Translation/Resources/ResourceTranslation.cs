/*
 * Converts resource, folder and unit-per-unit interfaces into re-insert models, and a resource
 * into a calculation model. The public resource entry point casts to dynamic so that the runtime
 * type picks the base or group overload. Base resources take their exchange rates from the project
 * currency list, while group resources carry a translated cost estimate and no currency data.
 * Unit-per-unit rows reuse the one-argument overload through a method group.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.Resources;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Translation.Resources
{
    public static class ResourceTranslation
    {
        /// <summary>
        /// The dynamic argument moves overload resolution to run time, where the object's actual
        /// type chooses the IBaseResource or IGroupResource version. An object that matches neither
        /// overload fails binding with a runtime exception instead of a compile error.
        /// </summary>
        public static ResourceReInsertModel ToReInsertModel(IResource resource, ProjectPropertiesCurrencyDto projectCurrencies)
        {
            return ToReInsertModelInternal((dynamic)resource, projectCurrencies);
        }
        
        /// <summary>
        /// Copies identity and all four margin percentages and nothing else; no currency or child
        /// data is involved.
        /// </summary>
        public static ResourceFolderReInsertModel ToReInsertModel(IResourceFolder folder)
        {
            return new ResourceFolderReInsertModel()
            {
                Id = folder.Id, // note
                ParentId = folder.ParentId, // note
                Name = folder.Name, // bring across
                DirectMarginPercentage = folder.DirectMarginPercentage, // bring across
                OverheadMarginPercentage = folder.OverheadMarginPercentage, // bring across
                DirectEscalationMarginPercentage = folder.DirectEscalationMarginPercentage, // bring across
                OverheadEscalationMarginPercentage = folder.OverheadEscalationMarginPercentage, // bring across
            };
        }
        
        public static ResourceReInsertModel ToReInsertModelInternal(IBaseResource resource, ProjectPropertiesCurrencyDto projectCurrencies)
        {
            // The first project currency whose code equals the resource's code wins. When none
            // matches, currency is null and both conversion rates below fall back to 1: for
            // example, a resource priced in a code the project lacks converts at 1:1 in both
            // directions.
            var currency = projectCurrencies.ProjectCurrencies.FirstOrDefault(c => c.CurrencyCode == resource.CurrencyCode);

            return new BaseResourceReInsertModel()
            {
                Id = resource.Id,
                Name = resource.Name,
                Description = resource.Description,
                Code = resource.Code,
                AppliedFactor = resource.AppliedFactor,
                BaseRate = resource.BaseRate,
                ResourceType = resource.ResourceType,
                FolderId = resource.FolderId,
                SellRate = resource.SellRate,
                State = resource.State,
                Supplier = resource.Supplier,
                TaxImpost = resource.TaxImpost,
                Unit = resource.Unit,
                CurrencyCode = resource.CurrencyCode,
                BaseCurrencyToCurrency = currency?.BaseCurrencyToCurrency ?? 1,
                CurrencyToBaseCurrency = currency?.CurrencyToBaseCurrency ?? 1,
                ResourceTemplateId = resource.ResourceTemplateId,
                ResourceUnitsPerUnit = resource.UnitsPerUnit.Select(ToReInsertModel).ToArray(),
                ProjectSource = resource.ProjectSource,
                UserColumnValues = resource.UserColumnValues,
                CarbonProfileAllocations = CarbonProfileAllocationDto.Create(resource.CarbonProfileAllocations),
            };
        }

        public static ResourceUnitPerUnitReInsertModel ToReInsertModel(IResourceUnitPerUnit resourceUnitPerUnit)
        {
            return new ResourceUnitPerUnitReInsertModel()
            {
                Id = resourceUnitPerUnit.Id,
                Unit = resourceUnitPerUnit.Unit,
                UnitMultiplier = resourceUnitPerUnit.UnitMultiplier,
                Comment = resourceUnitPerUnit.Comment,
            };
        }
        
        public static ResourceReInsertModel ToReInsertModelInternal(IGroupResource resource, ProjectPropertiesCurrencyDto projectCurrencies)
        {
            var model = new GroupResourceReInsertModel()
            {
                Id = resource.Id,
                Name = resource.Name,
                Code = resource.Code,
                Description = resource.Description,
                BaseQuantity = resource.BaseQuantity,
                ResourceType = resource.ResourceType,
                State = resource.State,
                Unit = resource.Unit,
                FolderId = resource.FolderId,
                ProjectSource = resource.ProjectSource,
                Duration = resource.Duration,
                DurationType = resource.DurationType,
                UserColumnValues = resource.UserColumnValues,
            };
            // Without a cost estimate, the model's CostEstimate keeps its initial value instead of
            // receiving a translated estimate.
            if (resource.CostEstimate != null)
            {
                model.CostEstimate = CostEstimateTranslation.ToReinsertModel(resource.CostEstimate);
            }
            return model;
        }

        /// <summary>
        /// Arguments are positional, so their order must match the ResourceCalculationModel
        /// constructor. Only these seven fields feed calculation; names, folders and units are left
        /// out.
        /// </summary>
        public static ResourceCalculationModel ToCalculationModel(IUpdatableBaseResource resource)
        {
            return new ResourceCalculationModel(resource.Id, resource.ResourceType, resource.CurrencyCode, resource.BaseRate, resource.AppliedFactor, resource.TaxImpost, resource.RateAdjustment);
        }
    }
}
