/*
 * Parses the djc text through the injected array parser into rows of column values and turns each
 * row into one cost estimate line. If any row's formula contains an smformula(...) call, every
 * line goes through CostEstimateLineTagProcessor. Line numbers missing below the highest one are
 * then filled with blank lines, and question defines are derived from the finished model.
 * MapScheduleCostEstimate returns the same result with each line copied into a new object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class CostEstimateMapper : ICostEstimateMapper
    {
        private readonly IQuestionDefineMapper _questionDefineMapper;
        /// <summary>
        /// Factory keyed by the text to parse; Map casts each element of the parsed result to
        /// object[].
        /// </summary>
        private readonly Func<string, IArrayParser> _arrayParser;
        private readonly CostEstimateLineTagProcessor _lineTagProcessor = new CostEstimateLineTagProcessor();

        public CostEstimateMapper(IQuestionDefineMapper questionDefineMapper, Func<string, IArrayParser> arrayParser)
        {
            _questionDefineMapper = questionDefineMapper;
            _arrayParser = arrayParser;
        }

        public CostEstimateExportModel Map(string djc, int estimateMode, IDictionary<string, Guid> resourceIdsByName)
        {
            try
            {
                var mode = CostEstimateCalculationMode.Quantity;
                var represents = EstimateRepresents.Rate;

                // Modes 2 and 3 select the Production and Time calculation modes, and mode 4 only
                // changes what the estimate represents (the Total). Any other value keeps Quantity
                // mode and an estimate of the Rate.
                switch (estimateMode)
                {
                    case 2:
                        mode = CostEstimateCalculationMode.Production;
                        break;
                    case 3:
                        mode = CostEstimateCalculationMode.Time;
                        break;
                    case 4:
                        represents = EstimateRepresents.Total;
                        break;
                }
                var rows = _arrayParser(djc).Parse();
                // This first pass parses descriptions with the second argument false and only
                // decides whether smformula tagging applies; the lines themselves come from a
                // second parse with true, and the rows are enumerated again for it.
                var formulas = rows.Cast<object[]>(
                ).Select(row =>
                 new
                 {
                     row,
                     parseResult = DescriptionParser.ParseDescription((string)row[1], false)
                 }).Select(a => a.parseResult.Formula);

                // One case-insensitive match anywhere switches tagging on for the whole estimate,
                // so a single row with SMFORMULA(3,4) tags every line whose own formula starts
                // with round( or a parenthesis.
                var hasSmformula = formulas.Distinct().Any(formula =>
                    Regex.IsMatch(formula, @"smformula\((?<lines>.+)\)", RegexOptions.IgnoreCase));
                // Columns read per row are 0 line number, 1 description, 3 tags, 4 quantity, 7
                // number, 8 production, 9 excluded flag, 11 resource name, 14 to 16 bold, italics
                // and underline, and 20 highlight, which is read only when the row has more than
                // 20 columns. Resource names are trimmed before lookup, and an unknown name gives
                // a null ResourceId. Number stays null in Quantity mode.
                var nodes = rows.Cast<object[]>()
                    .Select(row => new { row, parseResult = DescriptionParser.ParseDescription((string)row[1], true) })
                    .Select(o => new { o, tags = (string)o.row[3] })
                    .Select(o => new { o, resourceName = (string)o.o.row[11] })
                    .Select(a => new
                    {
                        a,
                        line = new CostEstimateLineExportModel
                        {
                            LineNumber = a.o.o.row[0].AsInt(),
                            Formula = a.o.o.parseResult.Formula,
                            Name = a.o.o.parseResult.Description,
                            ResourceId = !resourceIdsByName.ContainsKey(a.resourceName.Trim()) ? null : (Guid?)resourceIdsByName[a.resourceName.Trim()],
                            Quantity = a.o.o.row[4].AsDecimalOrNullIfZero(),
                            Number = mode == CostEstimateCalculationMode.Quantity ? null : (decimal?)a.o.o.row[7].AsDecimal(),
                            Production = GetProduction(mode, a.o.o.row[8]),
                            IsExcluded = a.o.o.row[9].AsInt() != 0,
                            Highlight = (SerializableColor)(a.o.o.row.Length <= 20 || a.o.o.row[20].AsIntOrDefault() != 1 ?
                                (Color?)null : CommonConstants.Highlight),
                            IsBold = GetValueAsBool(a.o.o.row[14]),
                            IsItalics = GetValueAsBool(a.o.o.row[15]),
                            IsUnderlined = GetValueAsBool(a.o.o.row[16]),
                            Tags = a.o.tags
                        }
                    }).Select(a => hasSmformula ? _lineTagProcessor.Process(a.line) : a.line);

                var costEstimateExportModel = new CostEstimateExportModel { Lines = nodes.ToList(), Mode = mode,
                    EstimateRepresents = represents };

                if (costEstimateExportModel.Lines.Any())
                {
                    for (var index = 1;
                        index < costEstimateExportModel.Lines.Max(ln => ln.LineNumber);
                        index = checked(index + 1))
                    {
                        if (!costEstimateExportModel.Lines.Any(cel => cel.LineNumber == index))
                        {
                            costEstimateExportModel.Lines.Add(new CostEstimateLineExportModel { LineNumber = index });
                        }
                    }
                }

                // Runs after the gaps are filled, so the question define mapper sees the completed
                // line list.
                costEstimateExportModel.QuestionDefines = _questionDefineMapper.Map(costEstimateExportModel);

                return costEstimateExportModel;
            }
            catch (Exception ex)
            {
                // The djc text goes into the message to identify which estimate failed, including
                // failures raised while the lazy query runs in ToList.
                throw new ImportException($"Error occured mapping cost estimate '{djc}'", ex);
            }
        }

        /// <summary>
        /// Quantity mode has no production. Time mode always uses 1, and Production mode
        /// reads the value from the row.
        /// </summary>
        private decimal? GetProduction(CostEstimateCalculationMode mode, object productionValue)
        {
            if (mode == CostEstimateCalculationMode.Quantity)
                return null;
            if(mode == CostEstimateCalculationMode.Time)
                return decimal.One;
            if (mode == CostEstimateCalculationMode.Production)
                return productionValue.AsDecimal();
            return null;
        }

        /// <summary>
        /// Null or blank gives false. Otherwise Convert.ToBoolean applies, so a boxed nonzero
        /// number gives true and a string other than True or False (any case) throws, which Map
        /// wraps as ImportException.
        /// </summary>
        private bool GetValueAsBool(object value) =>
            value != null && !string.IsNullOrWhiteSpace(value.ToString()) &&
            Convert.ToBoolean(value);

        /// <summary>
        /// Mode, represents flag and question defines carry over from Map's result unchanged; only
        /// the lines are replaced with copies.
        /// </summary>
        public CostEstimateExportModel MapScheduleCostEstimate(string djc, int estimateMode, IDictionary<string, Guid> resourceIdsByName)
        {
            var estimate = Map(djc, estimateMode, resourceIdsByName);
            return new CostEstimateExportModel
            {
                Lines = MapScheduleCostEstimateLines(estimate.Lines),
                Mode = estimate.Mode,
                EstimateRepresents = estimate.EstimateRepresents,
                QuestionDefines = estimate.QuestionDefines
            };
        }

        private CostEstimateLineExportModel[] MapScheduleCostEstimateLines(IEnumerable<CostEstimateLineExportModel> lines)
        {
            return lines.Select(ToExportModel).ToArray();
        }

        /// <summary>
        /// Copies each listed property onto a new line object, so setting properties on a returned
        /// line leaves Map's line as it was.
        /// </summary>
        private CostEstimateLineExportModel ToExportModel(CostEstimateLineExportModel line)
        {
            return new CostEstimateLineExportModel()
            {
                Name = line.Name,
                LineNumber = line.LineNumber,
                Quantity = line.Quantity,
                Production = line.Production,
                Number = line.Number,
                Formula = line.Formula,
                IsExcluded = line.IsExcluded,
                ResourceId = line.ResourceId,
                Highlight = line.Highlight,
                IsBold = line.IsBold,
                IsUnderlined = line.IsUnderlined,
                IsItalics = line.IsItalics,
                Tags = line.Tags
            };
        }
    }
}
