/*
 * Finds which line numbers the formulas of the selected lines refer to, with one Resolve overload
 * for each of four line view-model kinds. Each overload folds the selected lines into a list of
 * ranges. A relative summation formula adds one range worked out from the earlier lines in the
 * full list. Any other formula adds its own ReferencedLineNumbers ranges. NumbersFromRanges then
 * turns the ranges into a HashSet, so a line referenced twice appears once.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.Shared.Formulas;

using System.Collections.Generic;
using System.Linq;

using Calculations.ExpressionLanguage;

using CostEstimates;

using ExpertEstimation.Interfaces;

using Extensions;
using ExpertEstimation.Extensions;

using ResourceCalculationSheets;

using TakeOffs;

using Utils;

public static class ReferencedLineResolverService
{
    /// <summary>
    /// This method returns the referenced lines for each line in the array.
    /// </summary>
    /// <returns>A <see cref="HashSet{T}"/> containing all referenced lines.</returns>
    public static HashSet<int> Resolve(CostEstimateLineViewModel[] selectedLines, CostEstimateLineViewModel[] lines)
    {
        if (selectedLines == null)
        {
            return new HashSet<int>();
        }

        return selectedLines
            .Aggregate(
                new List<Range<int>>(),
                (lineReferences, currentLine) =>
                {
                    if (currentLine == null)
                    {
                        return lineReferences;
                    }

                    var compiledFormula = currentLine.CompiledFormula;

                    if (compiledFormula == null || compiledFormula.CalculationError != null)
                    {
                        return lineReferences;
                    }

                    // A relative summation line refers to the block of lines above it, which
                    // depends on its neighbours, so its range is computed here instead of being
                    // taken from the formula.
                    if (compiledFormula.IsRelativeSummationFormula)
                    {
                        var lineReferencesForLine = ReferencedLinesForRelativeSummationFormula(currentLine, lines);

                        if (lineReferencesForLine.HasValue)
                        {
                            lineReferences.Add(lineReferencesForLine.Value);
                        }
                    }
                    else if (compiledFormula.ReferencedLineNumbers.IsNotNull())
                    {
                        lineReferences.AddRange(compiledFormula.ReferencedLineNumbers);
                    }

                    return lineReferences;
                })
            .NumbersFromRanges();
    }

    /// <summary>
    /// Same steps as the cost estimate overload, for take-off lines.
    /// </summary>
    public static HashSet<int> Resolve(TakeOffLineViewModel[] selectedLines, TakeOffLineViewModel[] lines)
    {
        if (selectedLines == null)
        {
            return new HashSet<int>();
        }

        return selectedLines
            .Aggregate(
                new List<Range<int>>(),
                (lineReferences, currentLine) =>
                {
                    if (currentLine == null)
                    {
                        return lineReferences;
                    }

                    var compiledFormula = currentLine.CompiledFormula;

                    if (compiledFormula == null || compiledFormula.CalculationError != null)
                    {
                        return lineReferences;
                    }

                    if (compiledFormula.IsRelativeSummationFormula)
                    {
                        var lineReferencesForLine = ReferencedLinesForRelativeSummationFormula(currentLine, lines);

                        if (lineReferencesForLine.HasValue)
                        {
                            lineReferences.Add(lineReferencesForLine.Value);
                        }
                    }
                    else if (compiledFormula.ReferencedLineNumbers.IsNotNull())
                    {
                        lineReferences.AddRange(compiledFormula.ReferencedLineNumbers);
                    }

                    return lineReferences;
                })
            .NumbersFromRanges();
    }

    /// <summary>
    /// Same steps, for metric calculation sheet lines.
    /// </summary>
    public static HashSet<int> Resolve(
        Metrics.CalculationSheet.MetricCalculationSheetLineViewModel[] selectedLines,
        Metrics.CalculationSheet.MetricCalculationSheetLineViewModel[] lines)
    {
        if (selectedLines == null)
        {
            return new HashSet<int>();
        }

        return selectedLines
            .Aggregate(
                new List<Range<int>>(),
                (lineReferences, currentLine) =>
                {
                    if (currentLine == null)
                    {
                        return lineReferences;
                    }

                    var compiledFormula = currentLine.CompiledFormula;

                    if (compiledFormula == null || compiledFormula.CalculationError != null)
                    {
                        return lineReferences;
                    }

                    if (compiledFormula.IsRelativeSummationFormula)
                    {
                        var lineReferencesForLine = ReferencedLinesForRelativeSummationFormula(currentLine, lines);

                        if (lineReferencesForLine.HasValue)
                        {
                            lineReferences.Add(lineReferencesForLine.Value);
                        }
                    }
                    else if (compiledFormula.ReferencedLineNumbers.IsNotNull())
                    {
                        lineReferences.AddRange(compiledFormula.ReferencedLineNumbers);
                    }

                    return lineReferences;
                })
            .NumbersFromRanges();
    }

    /// <summary>
    /// Same steps, for LineViewModel lines.
    /// </summary>
    public static HashSet<int> Resolve(LineViewModel[] selectedLines, LineViewModel[] lines)
    {
        if (selectedLines == null)
        {
            return new HashSet<int>();
        }

        return selectedLines
            .Aggregate(
                new List<Range<int>>(),
                (lineReferences, currentLine) =>
                {
                    if (currentLine == null)
                    {
                        return lineReferences;
                    }

                    var compiledFormula = currentLine.CompiledFormula;

                    if (compiledFormula == null || compiledFormula.CalculationError != null)
                    {
                        return lineReferences;
                    }

                    if (compiledFormula.IsRelativeSummationFormula)
                    {
                        var lineReferencesForLine = ReferencedLinesForRelativeSummationFormula(currentLine, lines);

                        if (lineReferencesForLine.HasValue)
                        {
                            lineReferences.Add(lineReferencesForLine.Value);
                        }
                    }
                    else if (compiledFormula.ReferencedLineNumbers.IsNotNull())
                    {
                        lineReferences.AddRange(compiledFormula.ReferencedLineNumbers);
                    }

                    return lineReferences;
                })
            .NumbersFromRanges();
    }

    /// <summary>
    /// Returns the range of earlier lines that a relative summation line covers, or null when it
    /// covers none.
    /// </summary>
    private static Range<int>? ReferencedLinesForRelativeSummationFormula(
        CostEstimateLineViewModel currentLine,
        CostEstimateLineViewModel[] allLines)
    {
        // The strict less-than keeps the current line and any later lines out. Line numbers are
        // compared, not array positions.
        var linesInRange = allLines
            .Where(line => line.LineNumber < currentLine.LineNumber)
            .ToArray();

        // With no earlier lines, for example the first line, the formula refers to nothing.
        if (linesInRange.IsNullOrEmpty())
        {
            return null;
        }

        // The last match in array order is the boundary. The null-conditional skips lines with no
        // compiled formula. A line counts as a boundary whenever its formula is a relative
        // summation, whether or not it has a calculation error.
        var previousRelativeSummationLine = linesInRange.LastOrDefault(line => line.CompiledFormula
            ?.IsRelativeSummationFormula == true);

        return GetReferencedLineRange(currentLine, previousRelativeSummationLine, linesInRange);
    }

    private static Range<int>? ReferencedLinesForRelativeSummationFormula(
        TakeOffLineViewModel currentLine,
        TakeOffLineViewModel[] allLines)
    {
        var linesInRange = allLines
            .Where(line => line.LineNumber < currentLine.LineNumber)
            .ToArray();

        if (linesInRange.IsNullOrEmpty())
        {
            return null;
        }

        var previousRelativeSummationLine = linesInRange.LastOrDefault(line => line.CompiledFormula
            ?.IsRelativeSummationFormula == true);

        return GetReferencedLineRange(currentLine, previousRelativeSummationLine, linesInRange);
    }

    private static Range<int>? ReferencedLinesForRelativeSummationFormula(
        Metrics.CalculationSheet.MetricCalculationSheetLineViewModel currentLine,
        Metrics.CalculationSheet.MetricCalculationSheetLineViewModel[] allLines)
    {
        var linesInRange = allLines
            .Where(line => line.LineNumber < currentLine.LineNumber)
            .ToArray();

        if (linesInRange.IsNullOrEmpty())
        {
            return null;
        }

        var previousRelativeSummationLine = linesInRange.LastOrDefault(line => line.CompiledFormula
            ?.IsRelativeSummationFormula == true);

        return GetReferencedLineRange(currentLine, previousRelativeSummationLine, linesInRange);
    }

    /// <summary>
    /// The current line is typed as IHaveALineNumber because only its LineNumber is read.
    /// </summary>
    private static Range<int>? ReferencedLinesForRelativeSummationFormula(
        IHaveALineNumber currentLine,
        LineViewModel[] allLines)
    {
        var linesInRange = allLines
            .Where(line => line.LineNumber < currentLine.LineNumber)
            .ToArray();

        if (linesInRange.IsNullOrEmpty())
        {
            return null;
        }

        var previousRelativeSummationLine = linesInRange.LastOrDefault(line => line.CompiledFormula
            ?.IsRelativeSummationFormula == true);

        return GetReferencedLineRange(currentLine, previousRelativeSummationLine, linesInRange);
    }

    /// <summary>
    /// Builds the range from just after the previous relative summation line up to the line before
    /// the current one.
    /// </summary>
    private static Range<int>? GetReferencedLineRange(
        IHaveALineNumber currentLine,
        IHaveALineNumber? previousRelativeSummationLine,
        IHaveALineNumber[] linesInRange)
    {
        var startOfRange = previousRelativeSummationLine != null
            ? previousRelativeSummationLine.LineNumber + 1
            : linesInRange.First().LineNumber;

        var endOfRange = currentLine.LineNumber - 1;

        // Two relative summation lines next to each other, say 9 and 10, give start 10 and end 9,
        // so the second covers no lines and null is returned.
        if (startOfRange > endOfRange)
        {
            return null;
        }

        return new Range<int>(startOfRange, endOfRange);
    }
}
