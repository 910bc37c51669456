/*
 * Holds the response models for a code set's codes report. CodeSetResponseModelBase adds a code
 * set id to EntityResponseModel and also fills its ProjectId. CodeSetCodesResponseModel maps the
 * report's codes, units and carbon factors. CodeForCodeSetResponseModel maps each code with its
 * nested codes, resource usage and carbon factor totals, recursing through the Codes tree.
 */
namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
    using Calretec.ExpertEstimation.Dtos.Reports;
    using Calretec.ExpertEstimation.Dtos.Reports.Resources;
    using Calretec.ExpertEstimation.Dtos.Resources;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Extensions;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The parameter constructor sets both ProjectId, inherited from EntityResponseModel, and
    /// CodeSetId, so subclasses pass projectId and the dto's id up instead of setting them.
    /// </summary>
    public abstract class CodeSetResponseModelBase : EntityResponseModel
    {
        public Guid CodeSetId { get; set; }

        protected CodeSetResponseModelBase()
        {
        }

        protected CodeSetResponseModelBase(Guid projectId, Guid codeSetId)
        {
            ProjectId = projectId;
            CodeSetId = codeSetId;
        }
    }

    public class CodeSetCodesResponseModel : CodeSetResponseModelBase
    {
        public string Name { get; set; }

        public string Description { get; set; }
        
        public CodeForCodeSetResponseModel[] Codes { get; set; }

        public string[] Units { get; set; }

        /// <summary>
        /// Carbon factor dtos are returned as they are, not wrapped in a response model.
        /// </summary>
        public CarbonFactorDto[] CarbonFactors { get; set; }

        public CodeSetCodesResponseModel()
        {
        }

        public CodeSetCodesResponseModel(Guid projectId, CodeSetReportDto dto) : base(projectId, dto.Id)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }
            Name = dto.Name;
            Description = dto.Description;
            Codes = dto.Codes.ToArrayOrNull(x => new CodeForCodeSetResponseModel(x));
            Units = dto.Units.ToArrayOrNull();
            CarbonFactors = dto.CarbonFactors.ToArrayOrNull();
        }
    }

    public class CodeForCodeSetResponseModel
    {
        public string Name { get; set; }

        public string CodeSetPath { get; set; }

        public string Description { get; set; }

        public decimal? Income { get; set; }

        public decimal Quantity { get; set; }

        public string Unit { get; set; }

        public bool IsLevel { get; set; }

        /// <summary>
        /// Codes use the same type as their parent, so they form a tree as deep as the report dto
        /// has.
        /// </summary>
        public CodeForCodeSetResponseModel[] Codes { get; set; }

        public ResourceUsagesForResponseModel ResourceUsage { get; set; }

        /// <summary>
        /// key: carbon factor id
        /// value: carbon factor subtotal for this code
        /// </summary>
        public Dictionary<Guid, decimal> CarbonFactorTotals { get; set; }

        public CodeForCodeSetResponseModel()
        {
        }

        /// <summary>
        /// There is no null check, so dto must be non-null.
        /// </summary>
        public CodeForCodeSetResponseModel(CodeForCodeSetReportDto dto)
        {
            Name = dto.Name;
            CodeSetPath = dto.CodeSetPath;
            Description = dto.Description;
            Income = dto.Income;
            Quantity = dto.Quantity;
            Unit = dto.Unit;
            IsLevel = dto.IsLevel;
            Codes = dto.Codes.ToArrayOrNull(x => new CodeForCodeSetResponseModel(x));
            // Wraps the dto's resource usage in a ResourceUsagesForResponseModel through
            // MapOrNull. That constructor does no null check of its own.
            ResourceUsage = dto.ResourceUsage.MapOrNull(x => new ResourceUsagesForResponseModel(x));
            CarbonFactorTotals = dto.CarbonFactorTotals.ToDictionaryWithCapacityOrNull();
        }
    }
}
