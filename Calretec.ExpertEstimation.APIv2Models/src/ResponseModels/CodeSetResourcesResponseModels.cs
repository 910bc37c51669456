/*
 * Maps a code set resources report into a response tree. The top model holds the code set and its
 * codes, and each code holds its resources and child codes. Codes and resources share name,
 * description, rate, unit, quantity, total and per-type totals through
 * CodeSetResourceResponseModelBase. Each subclass constructor hands its dto's shared fields to the
 * base constructor before setting its own.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    using System.Collections.Generic;

    public class CodeSetResourcesResponseModel : CodeSetResponseModelBase
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public CodeForCodeSetResourcesResponseModel[] Codes { get; set; }

        public string[] ResourceTypes { get; set; }

        public decimal? Rate { get; set; }

        public string Unit { get; set; }

        public CodeSetResourcesResponseModel()
        {
        }

        public CodeSetResourcesResponseModel(
            Guid projectId,
            CodeSetResourcesReportDto dto) : base(projectId, dto.Id)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }
            Name = dto.Name;
            Description = dto.Description;
            Codes = dto.Codes.ToArrayOrNull(x => new CodeForCodeSetResourcesResponseModel(x)); 
            ResourceTypes = dto.ResourceTypes.ToArrayOrNull();
            Rate = dto.Rate;
            Unit = dto.Unit;
        }
    }

    /// <summary>
    /// Its constructors are protected, so only subclasses create it, and the parameter constructor
    /// sets all seven shared properties in one place.
    /// </summary>
    public abstract class CodeSetResourceResponseModelBase
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public decimal? Rate { get; set; }

        public string Unit { get; set; }

        public decimal? Quantity { get; set; }

        public decimal? Total { get; set; }

        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; }

        protected CodeSetResourceResponseModelBase(
            string name,
            string description,
            decimal? rate,
            string unit,
            decimal? quantity,
            decimal? total,
            Dictionary<ResourceType, decimal?> resourceTypeTotals)
        {
            Name = name;
            Description = description;
            Rate = rate;
            Unit = unit;
            Quantity = quantity;
            Total = total;
            // The stored value is the result of ToDictionaryWithCapacityOrNull, not the argument
            // itself.
            ResourceTypeTotals = resourceTypeTotals.ToDictionaryWithCapacityOrNull();
        }

        protected CodeSetResourceResponseModelBase()
        {
        }
    }

    public class CodeForCodeSetResourcesResponseModel : CodeSetResourceResponseModelBase
    {
        public string Path { get; set; }

        public ResourceForCodeSetResourceResponseModel[] Resources { get; set; }

        /// <summary>
        /// Newtonsoft.Json skips this property, so child codes stay available on the object but are
        /// left out of the serialized response.
        /// </summary>
        [JsonIgnore]
        public CodeForCodeSetResourcesResponseModel[] ChildCodes { get; set; }

        public CodeForCodeSetResourcesResponseModel()
        {
        }

        public CodeForCodeSetResourcesResponseModel(CodeForCodeSetResourcesReportDto dto) : base(
            dto.Name,
            dto.Description,
            dto.Rate,
            dto.Unit,
            dto.Quantity,
            dto.Total,
            dto.ResourceTypeTotals)
        {
            Path = dto.Path;
            Resources = dto.Resources.ToArrayOrNull(x => new ResourceForCodeSetResourceResponseModel(x));
            // Maps child codes recursively with this same constructor, as deep as the dto tree
            // goes.
            ChildCodes = dto.ChildCodes.ToArrayOrNull(x => new CodeForCodeSetResourcesResponseModel(x));
        }
    }

    public class ResourceForCodeSetResourceResponseModel : CodeSetResourceResponseModelBase
    {
        public ResourceType ResourceType { get; set; }

        public ResourceForCodeSetResourceResponseModel()
        {
        }

        /// <summary>
        /// The dto's ResourceName, not a Name field, becomes the shared Name property.
        /// </summary>
        public ResourceForCodeSetResourceResponseModel(ResourceForCodeSetResourceReportDto dto) : base(
            dto.ResourceName,
            dto.Description,
            dto.Rate,
            dto.Unit,
            dto.Quantity,
            dto.Total,
            dto.ResourceTypeTotals)
        {
            // ResourceType is the one field a resource adds to the shared base.
            ResourceType = dto.ResourceType;
        }
    }
}
