/*
 * Converts imported resource records into resource export models, as either group resources or
 * base resources. Map registers a Guid for each trimmed resource name in the caller's
 * resourceIdsByName dictionary. That dictionary also reaches the cost estimate mapper for group
 * resources, so one name keeps one id across calls. Base resources take rates and units from the
 * record and may add a calculation template to the shared templates list, built by the template
 * mapper whose metadata matches the resource type. Both paths finish in MapCommon, which sets id,
 * name, description, unit and rate date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class ResourceMapper : IResourceMapper
    {
        private readonly ICostEstimateMapper _costEstimateToResourceMapper;
        private readonly IEnumerable<Meta<IResourceTemplateMapper, ResourceTemplateMapperMetadata>> _resourceTemplateMappers;

        public ResourceMapper(ICostEstimateMapper costEstimateMapper, IEnumerable<Meta<IResourceTemplateMapper, ResourceTemplateMapperMetadata>> resourceTemplateMappers)
        {
            _costEstimateToResourceMapper = costEstimateMapper;
            _resourceTemplateMappers = resourceTemplateMappers;
        }

        public ResourceExportModel Map(VOResource voresource, string unitsPerUnit, IDictionary<string, Guid> resourceIdsByName, ResourceCalculationTemplateListExportModel templates)
        {
            var name = voresource.ResName.Trim();
            // A record with a blank name or type yields null, so callers must allow for a null
            // result.
            if (String.IsNullOrWhiteSpace(name) || String.IsNullOrWhiteSpace(voresource.ResType))
            {
                return null;
            }

            if (!resourceIdsByName.ContainsKey(name))
            {
                resourceIdsByName.Add(name, Guid.NewGuid());
            }

            // Type code G marks a group resource. Every other code goes to MapBaseResource, where
            // codes other than L, M, P and S throw ImportException.
            if (voresource.ResType == "G")
            {
                return this.MapGroupResource(voresource, resourceIdsByName);
            }

            return this.MapBaseResource(voresource, resourceIdsByName[name], unitsPerUnit, templates);
        }

        private ResourceExportModel MapBaseResource(VOResource voresource, Guid resourceId, string unitsPerUnit, ResourceCalculationTemplateListExportModel templates)
        {
            // The Id set here is replaced by the name's registered id in MapCommon. A sell rate of
            // zero is stored as no sell rate. Tax is a percentage, so 10 becomes 0.1. UnitsPerDay
            // is set only for a positive DayFact.
            var resource = new ResourceExportModel
            {
                Id = Guid.NewGuid(),
                BaseRate = voresource.BaseRate,
                SellRate = voresource.SellRate == 0m ? (decimal?)null : voresource.SellRate,
                TaxImpost = voresource.Tax / 100,
                AppliedFactor = voresource.Factor,
                ResourceTypeName = this.GetResourceType(voresource.ResType),
                Supplier = voresource.ResSubie?.Trim(),
                State = voresource.ResStat.AsResourceState(false),
                UnitsPerDay = voresource.DayFact > 0 ? (decimal?)voresource.DayFact : null,
                CurrencyCode = voresource.Currency.Trim(),
                ResourceUnitsPerUnit = unitsPerUnit == null ? null : new[]
                {
                    new ResourceUnitPerUnitExportModel
                    {
                        // This single entry, scaled by LabUnit, exists only when unitsPerUnit is
                        // non-null; otherwise the list is null.
                        Unit = unitsPerUnit,
                        UnitMultiplier = voresource.LabUnit,
                        Comment = ""
                    }
                }
            };

            MapCommon(voresource, resourceId, resource);

            ResourceType type;
            // The type name, such as Labour, is parsed into ResourceType to pick the template
            // mapper registered for it. SingleOrDefault throws if more than one mapper carries the
            // same type.
            if (Enum.TryParse(this.GetResourceType(voresource.ResType), out type))
            {
                var templateMapper = _resourceTemplateMappers.SingleOrDefault(m => m.Metadata.ResourceType == type);

                if (templateMapper != null)
                {
                    var resourceTemplate = templateMapper.Value.Map(voresource.ResName.Trim(), voresource.ResCalc);
                    // A mapper may return no template, in which case the resource gets no template
                    // name.
                    if (resourceTemplate != null)
                    {
                        templates.Templates.Add(resourceTemplate);
                        resource.TemplateName = resourceTemplate.Name;
                    }
                }
             }

            return resource;
        }

        private ResourceExportModel MapGroupResource(VOResource voresource, IDictionary<string, Guid> resourceIdsByName)
        {
            var resource = new ResourceExportModel
            {
                BaseQuantity = voresource.ResQty,
                State = voresource.ResStat.AsResourceState(true),

                ResourceTypeName = "Group",
                IsGroupResource = true,
                DurationType = GetDurationType(voresource.DurationType),
                Duration = voresource.Duration,
            };

            if (voresource.ResCalc != null && (voresource.ResCalc != null || voresource.ResCalc.Length > 0))
            {
                // A cost estimate is mapped only when ResCalc is not null. A ResMode of 4 is
                // passed to the mapper as 1, and any other mode is passed as it is.
                resource.CostEstimate = _costEstimateToResourceMapper.Map(voresource.ResCalc, voresource.ResMode == 4 ? 1 : voresource.ResMode, resourceIdsByName);
            }

            MapCommon(voresource, resourceIdsByName[voresource.ResName.Trim()], resource);

            return resource;
        }

        /// <summary>
        /// Maps H, W and M to hour, week and month; any other value, null included, means day.
        /// </summary>
        private DurationPeriodLength GetDurationType(string durationType)
        {
            switch (durationType)
            {
                case "H":
                    return DurationPeriodLength.Hour;

                case "W":
                    return DurationPeriodLength.Week;

                case "M":
                    return DurationPeriodLength.Month;

                default:
                    return DurationPeriodLength.Day;
            }
        }

        private static void MapCommon(VOResource voresource, Guid resourceId, ResourceExportModel resource)
        {
            resource.Id = resourceId;
            // DateTime.MinValue stands for no recorded date and becomes null.
            resource.RateLastChanged = voresource.ResDate != DateTime.MinValue ? (DateTimeOffset?)voresource.ResDate : null;
            resource.Name = voresource.ResName.Trim();
            resource.Description = string.IsNullOrEmpty(voresource.ResDesc) ? "" : voresource.ResDesc.Trim();
            resource.Unit = voresource.ResUnit.Trim();
        }

        /// <summary>
        /// Unknown codes stop the import with an ImportException that names the code.
        /// </summary>
        private string GetResourceType(string resType)
        {
            switch (resType)
            {
                case "L":
                    return "Labour";
                case "M":
                    return "Material";
                case "P":
                    return "Plant";
                case "S":
                    return "Subcontract";
                default:
                    throw new ImportException("Unknown Resource Type '{0}' found".FormatWith(resType));
            }
        }
    }
}
