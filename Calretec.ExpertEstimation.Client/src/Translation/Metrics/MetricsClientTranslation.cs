/*
 * Maps the server's metric DTOs onto client data models field by field. The metric overload calls
 * the calculation sheet overload for its nested sheet, so a metric whose sheet is null gets a null
 * sheet instead of failing.
 */
using System;
using Calretec.ExpertEstimation.Client.Models.Metrics;
using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Client.Translation.Metrics
{
    /// <summary>
    /// Turns the metric DTOs the server sends into the client's metric data models.
    /// </summary>
    public static class MetricsClientTranslation
    {
        public static MetricDataModel ToDataModel(MetricDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new MetricDataModel
            {
                Id = dto.Id,
                Name = dto.Name,
                Description = dto.Description,
                Minimum = dto.Minimum,
                Maximum = dto.Maximum,
                ResultType = dto.ResultType,
                Result = dto.Result,
                CalculationSheet = ToDataModel(dto.CalculationSheet)
            };
        }

        public static MetricCalculationSheetDataModel ToDataModel(MetricCalculationSheetDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // A sheet whose Lines are null gets an empty array, so callers can enumerate Lines
            // without a null check. The line DTOs themselves are passed on as they are, with no
            // conversion.
            return new MetricCalculationSheetDataModel
            {
                Id = dto.Id,
                Lines = dto.Lines ?? Array.Empty<MetricCalculationSheetLineDto>()
            };
        }
    }
}
