/*
 * Exercises the formula engine for cost estimate lines. FormulaFactory compiles each line's
 * formula with a parser whose functions come from the assembly that holds FunctionProvider.
 * CostEstimateLineCalculator then works through the lines in order, reading and writing a context
 * that holds the lines, their results, the resources and a message list. Other tests check that a
 * define named with LU parses as a variable, and how FormulaTransformer renumbers line references
 * after a delete or a move. Resource, Line and LineResult are plain property holders that
 * implement the interfaces the calculation reads and writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Xunit;

namespace Calretec.ExpertEstimation.Tests
{
    /// <summary>
    /// A cost estimate is calculated line by line: a line's formula gives its quantity, which
    /// times the rate of its resource gives the line total and the resource usage.
    /// </summary>
    public class CostEstimateLineCalculationTests
    {
        [Fact]
        public void LocalDefineAndResourceGiveTheLineTotal()
        {
            var labour = new Resource { Id = Guid.NewGuid(), Name = "Labourer", Unit = "hr", ResourceType = ResourceType.Labour, CalculatedRate = 10m };
            // A calculated base resource's usage is one unit of itself.
            labour.ResourceUsage.AddQuantity(labour, 1m);
            var lines = new ICostEstimateLine[]
            {
                new Line { LineNumber = 1, Description = "Height", Formula = "def(#H, 3)" },
                new Line { LineNumber = 2, Description = "Labour", Formula = "#H * 2", ResourceId = labour.Id },
            };
            // Functions are found in the assembly that holds FunctionProvider.
            var functions = new FunctionProvider(new[] { new FunctionContainingAssembly(typeof(FunctionProvider).Assembly) });
            var formulaFactory = new FormulaFactory<CostEstimateLineCalculationContext>(new ExpressionParser<CostEstimateLineCalculationContext>(functions));
            // Each result starts with the id and line number of its line and its compiled formula;
            // the calculator fills in everything else.
            var results = lines.Select(l => new LineResult { Id = l.Id, LineNumber = l.LineNumber, CompiledFormula = formulaFactory.Create(l.Formula) }).ToList();
            // Receives the messages the calculation reports; it must stay empty.
            var messages = new List<ProjectMessage>();
            // The context holds the resources by id, the lines by line number, the results list
            // and the message list.
            var context = new CostEstimateCalculationContext(Guid.NewGuid(), new Variables(new GlobalVariables()),
                new Dictionary<Guid, IResourceCalculationResultSummary> { [labour.Id] = labour }, "A1", 1m, 1m, null,
                lines.ToDictionary(l => l.LineNumber), results, ProjectMessageSource.DirectCostEstimate, new CostEstimateLineFormulaExecutor(),
                CostEstimateCalculationMode.Quantity, EstimateRepresents.Rate, messages, null);

            var calculator = new CostEstimateLineCalculator();
            foreach (var line in lines)
            {
                calculator.Calculate(context, line, results.Single(r => r.LineNumber == line.LineNumber));
            }

            Assert.Empty(messages);
            var labourLine = results[1];
            // 3 from the define times 2 gives 6.
            Assert.Equal(6m, labourLine.CalculatedQuantity);
            Assert.Equal(10m, labourLine.ResourceRate);
            // Quantity 6 times rate 10 gives 60.
            Assert.Equal(60m, labourLine.Total);
            // The line uses 6 of labour, its quantity, because labour's own usage is one unit of
            // itself.
            Assert.Equal(6m, labourLine.ResourceUsage.GetQuantity(labour.Id));
            // The usage is also summed by unit, here 6 hr.
            Assert.Equal(6m, labourLine.ResourceUsage.UnitQuantities["hr"]);
        }

        [Fact]
        public void ADefineWhoseNameStartsWithLUIsAVariableNotAResourceUsage()
        {
            var functions = new FunctionProvider(new[] { new FunctionContainingAssembly(typeof(FunctionProvider).Assembly) });
            var formulaFactory = new FormulaFactory<CostEstimateLineCalculationContext>(new ExpressionParser<CostEstimateLineCalculationContext>(functions));

            // Both the define and the reference to #LUMP must compile as valid formulas.
            Assert.True(formulaFactory.Create("def(#LUMP, 3)").IsValid);
            Assert.True(formulaFactory.Create("#LUMP * 2").IsValid);
        }

        [Fact]
        public void DeletingLinesShortensARangeThatStartsAmongThem()
        {
            var functions = new FunctionProvider(new[] { new FunctionContainingAssembly(typeof(FunctionProvider).Assembly) });
            // The transformer takes a formula factory to parse the formulas it rewrites.
            var transformer = new FormulaTransformer<CostEstimateLineCalculationContext>(
                new FormulaFactory<CostEstimateLineCalculationContext>(new ExpressionParser<CostEstimateLineCalculationContext>(functions)));

            // Lines 5 to 7 deleted from a sum of lines 6 to 10 leave old lines 8 to 10, now 5 to 7.
            Assert.Equal("sum(5:7)", transformer.TransformLineReferencesForDelete("sum(6:10)", 5, 3));
        }

        [Fact]
        public void MovingALineTakesAReferenceToItAlong()
        {
            var functions = new FunctionProvider(new[] { new FunctionContainingAssembly(typeof(FunctionProvider).Assembly) });
            var transformer = new FormulaTransformer<CostEstimateLineCalculationContext>(
                new FormulaFactory<CostEstimateLineCalculationContext>(new ExpressionParser<CostEstimateLineCalculationContext>(functions)));

            // Lines 2 and 3 moved down to before line 8 become lines 6 and 7; line 9 moved up to
            // before line 4 becomes line 4.
            Assert.Equal("sum(7)", transformer.TransformLineReferencesForMove("sum(3)", 8, 2, 3));
            Assert.Equal("sum(4)", transformer.TransformLineReferencesForMove("sum(9)", 4, 9));
        }

        /// <summary>
        /// Stands in for a calculated resource. Lines read CalculatedRate, and the test fills
        /// ResourceUsage itself.
        /// </summary>
        private sealed class Resource : IResourceCalculationResultSummary
        {
            public Guid Id { get; set; }
            public string Name { get; set; }
            public string Unit { get; set; }
            public ResourceType ResourceType { get; set; }
            public Guid FolderId { get; set; }
            public decimal CalculatedRate { get; set; }
            public ResourceUsage ResourceUsage { get; } = new ResourceUsage();
            public Dictionary<Guid, decimal> CarbonFactorUsage { get; set; } = new Dictionary<Guid, decimal>();
        }

        /// <summary>
        /// Stands in for a line. Only the number, formula and resource matter here; exclusion and
        /// prorata are fixed to false.
        /// </summary>
        private sealed class Line : ICostEstimateLine
        {
            public Guid Id { get; } = Guid.NewGuid();
            public int LineNumber { get; set; }
            public string Description { get; set; }
            public string Formula { get; set; }
            public decimal? EnteredQuantity { get; set; }
            public decimal? EnteredProduction { get; set; }
            public decimal? EnteredNumber { get; set; }
            public Guid? ResourceId { get; set; }
            public bool IsExcluded => false;
            public bool IsEligibleForProrata => false;
            public MatrixItemIdentifier MatrixItemIdentifier { get; set; }
            public Color? Highlight => null;
            public bool IsBold { get; set; }
            public bool IsItalics { get; set; }
            public bool IsUnderlined { get; set; }
            public string Tags => null;
        }

        private sealed class LineResult : ICostEstimateLineCalculationResult
        {
            public Guid Id { get; set; }
            public int LineNumber { get; set; }
            public IFormula<CostEstimateLineCalculationContext> CompiledFormula { get; set; }
            public decimal? CalculatedQuantity { get; set; }
            public decimal? CalculatedProduction { get; set; }
            public decimal? CalculatedNumber { get; set; }
            public decimal? ResourceQuantity { get; set; }
            public decimal? ResourceRate { get; set; }
            public decimal? Total { get; set; }
            public decimal? ContributionRate { get; set; }
            public bool IsContributingLine => !IsDefineLine;
            public bool IsSummationLine => CompiledFormula?.IsSummationFormula ?? false;
            public bool IsDefineLine => CompiledFormula?.IsDefineFormula ?? false;
            public bool IsValidFormula => CompiledFormula?.IsValid ?? true;
            public Dictionary<string, IReferenceDefine> ReferencedDefines { get; } = new Dictionary<string, IReferenceDefine>();
            public string FormulaError { get; set; }
            public bool IsExcluded { get; set; }
            public bool LineIsExcludedFromFormulas => CompiledFormula?.ExcludesLineFromOtherFormulas ?? false;
            public ResourceUsage ResourceUsage { get; } = new ResourceUsage();
            public MatrixItemUsage MatrixItemUsage { get; } = new MatrixItemUsage();
            public Dictionary<Guid, ResourceUsage> ReferencedLineResourceUsage { get; set; } = new Dictionary<Guid, ResourceUsage>();
        }
    }
}
