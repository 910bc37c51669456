/*
 * Client-side model of a cost estimate template tied to one matrix. It is built from a template
 * DTO and later refreshed from another DTO through UpdateFrom. Id and MatrixId are fixed at
 * construction; name, quantity, calculation mode and the line summaries are replaced on each
 * update. Line summaries are wrapped as CostEstimateLineSummaryModel objects in a private list
 * that is exposed only as an enumerable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices
{
    public class MatrixCostEstimateTemplateDataModel : ICostEstimateTemplate, IEntity, IIdentifiable
    {
        private List<CostEstimateLineSummaryModel> _costEstimateLineSummaryModels = new List<CostEstimateLineSummaryModel>();

        public MatrixCostEstimateTemplateDataModel(MatrixCostEstimateTemplateDto template)
        {
            Id = template.Id;
            MatrixId = template.MatrixId;
            _costEstimateLineSummaryModels = template
                .CostEstimateLineSummaries
                .Select(cels => new CostEstimateLineSummaryModel(cels))
                .ToList();
            Name = template.Name;
            Quantity = template.Quantity;
            CostEstimateMode = template.CostEstimateMode;
        }

        public Guid Id { get; }

        public Guid MatrixId { get; }

        /// <summary>
        /// Returns the live list typed as IEnumerable, so callers see later UpdateFrom changes but
        /// get no add or remove members through this property.
        /// </summary>
        public IEnumerable<CostEstimateLineSummaryModel> CostEstimateLineSummaryModels => _costEstimateLineSummaryModels;

        public string Name { set; get; }

        public decimal Quantity { get; set; }

        public CostEstimateCalculationMode CostEstimateMode { get; set; }

        public void UpdateFrom(MatrixCostEstimateTemplateDto matrixCostEstimateTemplate)
        {
            Name = matrixCostEstimateTemplate.Name;
            Quantity = matrixCostEstimateTemplate.Quantity;
            CostEstimateMode = matrixCostEstimateTemplate.CostEstimateMode;
            // The field is not reassigned here, because ReplaceWith is called on the existing list
            // instance. The collection handed out by CostEstimateLineSummaryModels therefore shows
            // the new summaries.
            _costEstimateLineSummaryModels.ReplaceWith(matrixCostEstimateTemplate.CostEstimateLineSummaries.Select(i => new CostEstimateLineSummaryModel(i)));
        }
    }
}
