/*
 * Checks whether a clipboard cost estimate matches an existing one, reporting each difference
 * through the inherited Parser. IsEquivalent rejects null input and differing line counts.
 * AreLinesEquivalent then pairs each clipboard line with an existing line by line number.
 * IsLineEquivalent compares the fields of each pair, and LineResourceIsNotEqual handles the
 * resource, where an analysis showing no differences counts as a match.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Sync.Comparers
{
	/// <summary>
	/// Service to determine whether the supplied DTO is equivalent to an existing costEstimate
	/// </summary>
	public class CostEstimateComparer : Comparer
	{
		public CostEstimateComparer(ILogic logic) : base(logic)
		{
		}

		/// <summary>
		/// Determine whether the supplied DTO is equivalent to existing costEstimate
		/// </summary>
		/// <returns></returns>
		public bool IsEquivalent(ICostEstimate existing, CostEstimateDetailsClipboardModel dto, IEnumerable<IUpdatableResource> projectResources, IEnumerable<ResourceClipboardModel> resourceClipboards, IDictionary<Guid, ResourceConflictDto> analysedResources)
		{
			var isEquivalent = true;

			// Null input returns false without recording any difference.
			if (existing is null || dto is null)
			{
				return false;
			}

			// Differing counts stop the check here, so no per-line differences are reported. For
			// example, 3 existing lines and 4 clipboard lines record only "Number of Lines" 3
			// against 4.
			if (existing.Lines.Count() != dto.Lines.Count)
			{
				Parser.AddDifference("Number of Lines", existing.Lines.Count().ToString(CultureInfo.InvariantCulture), dto.Lines.Count.ToString(CultureInfo.InvariantCulture), "");
				return false;
			}

			isEquivalent &= AreLinesEquivalent(existing, dto, projectResources, resourceClipboards, analysedResources);

			return isEquivalent;
		}

		/// <summary>
		/// Indicate whether the existing and supplied lines are equivalent
		/// </summary>
		/// <returns></returns>
		private bool AreLinesEquivalent(ICostEstimate existing, CostEstimateDetailsClipboardModel dto, IEnumerable<IUpdatableResource> projectResources, IEnumerable<ResourceClipboardModel> resourceClipboards, IDictionary<Guid, ResourceConflictDto> analysedResources)
		{
			var isEquivalent = true;

			// Existing lines are keyed by LineNumber. ToDictionary throws if two existing lines
			// share a number.
			var existingLineLookup = existing.Lines.ToDictionary(i => i.LineNumber);
			// Results are combined with &= instead of returning early, so every clipboard line is
			// compared and every difference is recorded.
			dto.Lines.ForEach(line =>
			{
				isEquivalent &= IsLineEquivalent(line, existingLineLookup, $"Line {line.LineNumber} -", projectResources, resourceClipboards, analysedResources);
			});

			return isEquivalent;
		}

		/// <summary>
		/// This is the text that both analysed difference descriptions must start with for a
		/// resource to count as unchanged. The exact "\r\n" ending is part of the match.
		/// </summary>
		private static string _noDifferences = "No differences\r\n";

		private bool IsLineEquivalent(CostEstimateLineClipboardModel line, Dictionary<int, ICostEstimateLine> existingItemLookup, string prefix, IEnumerable<IUpdatableResource> projectResources, IEnumerable<ResourceClipboardModel> resourceClipboards, IDictionary<Guid, ResourceConflictDto> analysedResources)
		{
			var isEquivalent = true;
			// A clipboard line number with no existing counterpart records "Doesn't exist" and
			// skips all field comparisons for that line.
			if (!existingItemLookup.TryGetValue(line.LineNumber, out var existingLine))
			{
				Parser.AddDifference("Line number", "Doesn't exist", line.LineNumber.ToString(CultureInfo.InvariantCulture), prefix);
				return false;
			}

			// The existing Description is compared with the clipboard Name.
			isEquivalent &= !Parser.AreNotEqual(() => existingLine.Description, () => line.Name, prefix);
			isEquivalent &= !Parser.AreNotEqual(() => existingLine.Formula, () => line.Formula, prefix);
			isEquivalent &= !LineResourceIsNotEqual(line, prefix, projectResources, resourceClipboards, existingLine, analysedResources);
			isEquivalent &= !Parser.AreNotEqual(() => existingLine.IsExcluded, () => line.IsExcluded, prefix, "Excluded");
			// The clipboard identifier is rebuilt as a MatrixItemIdentifier so that like types are
			// compared. A null identifier stays null.
			isEquivalent &= !Parser.AreNotEqual(() => existingLine.MatrixItemIdentifier, () => line.MatrixItemIdentifier != null ? new MatrixItemIdentifier(line.MatrixItemIdentifier.MatrixName, line.MatrixItemIdentifier.MatrixItemName) : null, prefix, "Matrix Item Identifier");
			// The clipboard highlight is turned into its colour's string form before it is
			// compared with the existing Highlight.
			isEquivalent &= !Parser.AreNotEqual(() => existingLine.Highlight, line.Highlight.GetColor().ToString(), prefix);
			isEquivalent &= !Parser.AreNotEqual(() => existingLine.IsBold, () => line.IsBold, prefix, "Bolded");
			isEquivalent &= !Parser.AreNotEqual(() => existingLine.IsItalics, () => line.IsItalics, prefix, "Italicized");
			isEquivalent &= !Parser.AreNotEqual(() => existingLine.IsUnderlined, () => line.IsUnderlined, prefix, "Underlined");
			isEquivalent &= !Parser.AreNotEqual(() => existingLine.Tags, () => line.Tags, prefix);

			return isEquivalent;
		}

		/// <summary>
		/// Compare Line Resource Ids 
		/// </summary>
		/// <param name="line"></param>
		/// <param name="prefix"></param>
		/// <param name="projectResources"></param>
		/// <param name="resourceClipboards"></param>
		/// <param name="existingLine"></param>
		/// <param name="analysedResources"></param>
		/// <returns></returns>
		private bool LineResourceIsNotEqual(CostEstimateLineClipboardModel line, string prefix, IEnumerable<IUpdatableResource> projectResources, IEnumerable<ResourceClipboardModel> resourceClipboards, ICostEstimateLine existingLine, IDictionary<Guid, ResourceConflictDto> analysedResources)
		{
			// If the clipboard line's resource was analysed and both its existing and new
			// difference texts start with the no-differences marker, the resource counts as equal
			// even when the two ids differ. No difference is recorded in that case.
			if (line.ResourceId != null && analysedResources.ContainsKey((Guid)line.ResourceId) && analysedResources[(Guid)line.ResourceId].ExistingResourceDifferences.StartsWith(_noDifferences) && analysedResources[(Guid)line.ResourceId].NewResourceDifferences.StartsWith(_noDifferences))
			{
				return false;
			}
			else
			{
				// Otherwise the ids are compared, and resource names are passed for the report.
				// The existing name is looked up by the existing line's id among the project
				// resources, and the new name by the clipboard id among the clipboard resources.
				// Both names are empty when the clipboard line has no resource or no match is
				// found.
				return Parser.AreNotEqual(() => existingLine.ResourceId, () => line.ResourceId, prefix, "Resource", line.ResourceId is null ? string.Empty : projectResources.FirstOrDefault(r => r.Id == existingLine.ResourceId)?.Name ?? string.Empty, line.ResourceId is null ? string.Empty : resourceClipboards.FirstOrDefault(r => r.Id == line.ResourceId)?.Name ?? string.Empty);
			}
		}
	}
}
