/*
 * Turns a take-off calculations report DTO into a report model. Create stores the chosen options,
 * maps each take-off set to a model with its attribute columns and lines, and adds the report
 * header from the information factory. The DTO comes in through the constructor. The options
 * arrive with each call and are kept in a field that the line mapping reads, so lines can only be
 * built from inside Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.TakeOff;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.TakeOffCalculations;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.TakeOffCalculations;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public class TakeOffCalculationsReportModelFactory : ITakeOffCalculationsReportModelFactory
    {
        private readonly IReportInformationModelFactory _informationModelFactory;
        private readonly TakeOffCalculationsReportDto _dto;
        /// <summary>
        /// Set by Create and read while lines are formatted, so it holds the options of the most
        /// recent Create call.
        /// </summary>
        private TakeOffCalculationsReportOptionsViewModel _reportOptionsVm;

        public TakeOffCalculationsReportModelFactory(
            IReportInformationModelFactory informationModelFactory,
            TakeOffCalculationsReportDto dto)
        {
            _informationModelFactory = informationModelFactory;
            _dto = dto;
        }

        public TakeOffCalculationsReportModel Create(
            TakeOffCalculationsReportOptionsViewModel optionsViewModel)
        {
            // Must be stored before the sets are mapped, because the line builder reads its
            // rounding setting from this field.
            _reportOptionsVm = optionsViewModel;

            return new TakeOffCalculationsReportModel
            {
                TakeOffSets = _dto.TakeOffCalculations.Select(CreateTakeOffCalculationReportModel).ToArray(),
                ReportInformation = _informationModelFactory.BuildModel(
                    _dto.HasProjectWarnings,
                    _dto.HasProjectErrors,
                    _dto.ProjectTenderNumber,
                    optionsViewModel.ReportOptionsModel)
            };
        }

        private TakeOffCalculationReportModel CreateTakeOffCalculationReportModel(
            TakeOffCalculationReportDto setDto)
        {
            // Sorting by name gives the order of the column headings; ToDictionary throws if two
            // attributes share an Id.
            var attributes = setDto.Attributes.OrderBy(a => a.Name)
                .ToDictionary(k => k.Id, v => v);

            return new TakeOffCalculationReportModel
            {
                TakeOffName = setDto.TakeOffSetName,
                ReferenceName = setDto.TakeOffSetReferenceName,
                Description = setDto.TakeOffSetDescription,
                AttributeNames = attributes.Values.Select(a => a.Name).ToArray(),
                Lines = setDto.CalculationLines.Select(line =>
                    CreateTakeOffCalculationLineReportModel(line, attributes.Keys.ToHashSet())).ToArray()
            };
        }

        /// <summary>
        /// Builds one cell per attribute id in the given set, so every line has as many cells as
        /// its set has attribute columns; for example, three attributes and a line holding values
        /// for two give a three-element array with one null.
        /// </summary>
        private TakeOffCalculationLineReportModel CreateTakeOffCalculationLineReportModel(
            TakeOffCalculationLineReportDto lineDto,
            HashSet<Guid> attributeIds)
        {
            return new TakeOffCalculationLineReportModel
            {
                LineNumber = lineDto.LineNumber,
                Formula = lineDto.Formula,
                Define = lineDto.Define,
                Comment = lineDto.Comment,
                AttributeValues = attributeIds.Select(id =>
                {
                    // A line without a value for this attribute gets a null cell rather than
                    // losing the slot, which keeps its cell count equal to the heading count.
                    if (!lineDto.AttributeValues.ContainsKey(id))
                    {
                        return null;
                    }

                    // Attribute values and the line total are both formatted with the report-total
                    // rounding from the stored options.
                    return lineDto.AttributeValues[id].RoundAndToString(
                        _reportOptionsVm.DisplayRoundings.ReportTotal);
                }).ToArray(),
                Total = lineDto.Total.RoundAndToString(_reportOptionsVm.DisplayRoundings.ReportTotal),
                IsBold = lineDto.IsBold,
                IsItalics = lineDto.IsItalics,
                IsUnderlined = lineDto.IsUnderlined,
                Highlight = lineDto.Highlight
            };
        }
    }
}
