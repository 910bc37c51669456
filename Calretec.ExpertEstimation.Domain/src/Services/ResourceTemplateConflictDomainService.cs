/*
 * Compares resource calculation templates pasted from the clipboard with the templates already
 * stored in a project, and reports a conflict for each pasted template whose name matches a stored
 * one. DetermineConflicts reads the project's templates from the repository and pairs them by
 * exact name. It hands each pair to BuildComparisonString, which fills two parallel
 * StringBuilders: one describes the pasted side and one the stored side. Name and description
 * differences are written out as text. The calculation sheet, penalty classifications and calendar
 * each get one summary line saying whether they differ, and the per-line detail gathered for them
 * stays in local buffers and is dropped.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Text;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services
{
	public class ResourceTemplateConflictDomainService : DomainService, IResourceTemplateConflictDomainService
	{
		private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;

		public ResourceTemplateConflictDomainService(IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository)
		{
			_resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
		}

		/// <summary>
		/// This is an iterator method, so nothing runs until the result is enumerated, not even the
		/// repository read, and the stored templates are fetched again on each enumeration. Names
		/// match with ordinal, case-sensitive ==, and if two stored templates share a name only the
		/// first is compared. A pasted template with no namesake produces nothing, so a paste of
		/// all-new templates yields an empty sequence.
		/// </summary>
		public IEnumerable<ResourceTemplateConflictDto> DetermineConflicts(Guid projectId, ICollection<ResourceTemplateClipboardModel> newTemplates)
		{
			var existingTemplates = _resourceCalculationTemplatesRepository.GetForRead(projectId, false).Items;
			foreach (var newTemplate in newTemplates)
			{
				var existingTemplate = existingTemplates.FirstOrDefault(t => t.Name == newTemplate.Name);
				if (existingTemplate != null)
				{
					yield return DetermineConflicts(newTemplate, existingTemplate);
				}
			}
		}

		/// <summary>
		/// Packs both builders into a DTO keyed by the pasted template's name. The sheet,
		/// classification and calendar comparers always append a line, so each string holds at
		/// least those three summary lines.
		/// </summary>
		private ResourceTemplateConflictDto DetermineConflicts(ResourceTemplateClipboardModel newTemplate, IResourceCalculationTemplate existingTemplate)
		{
			var newTemplateDifferences = new StringBuilder();
			var existingTemplateDifferences = new StringBuilder();
			BuildComparisonString(newTemplate, existingTemplate, newTemplateDifferences, existingTemplateDifferences);
			return new ResourceTemplateConflictDto
			{
				ResourceTemplateName = newTemplate.Name,
				NewTemplateDifferences = newTemplateDifferences.ToString(),
				ExistingTemplateDifferences = existingTemplateDifferences.ToString()
			};
		}

		/// <summary>
		/// The order of these calls fixes the order of lines in both outputs. The calendar comparer
		/// gets the stored template's classification list because stored calendar values are keyed
		/// by classification Id, not by name.
		/// </summary>
		private void BuildComparisonString(ResourceTemplateClipboardModel newTemplate, IResourceCalculationTemplate existingTemplate, StringBuilder newComparison, StringBuilder existingComparison)
		{
			if (!StringComparer.CurrentCultureIgnoreCase.Equals(newTemplate.Name, existingTemplate.Name))
			{
				newComparison.Append("Description: ").AppendLine(newTemplate.Name);
				existingComparison.Append("Description: ").AppendLine(existingTemplate.Name);
			}
			if (!StringComparer.CurrentCultureIgnoreCase.Equals(newTemplate.Description, existingTemplate.Description))
			{
				newComparison.Append("Description: ").AppendLine(newTemplate.Description.ReplaceCarriageReturn(" ").LimitWithElipsis(100));
				existingComparison.Append("Description: ").AppendLine(existingTemplate.Description.ReplaceCarriageReturn(" ").LimitWithElipsis(100));
			}
			CompareCalculationSheet(newTemplate.CalculationSheet, existingTemplate.CalculationSheet, newComparison, existingComparison);
			CompareClassifications(newTemplate.ClassificationList, existingTemplate.PenaltyRateClassificationList, newComparison, existingComparison);
			CompareCalendars(newTemplate.TemplateCalendar, existingTemplate.TemplateCalendar, existingTemplate.PenaltyRateClassificationList, newComparison, existingComparison);
		}

		/// <summary>
		/// Line counts are compared first: for example, 3 pasted lines against 4 stored lines
		/// report differences without looking at any line. With equal counts, each stored line is
		/// looked up among the pasted ones, and any text in newDiff marks the calendar as
		/// different. Only the summary word reaches the caller's builders.
		/// </summary>
		public void CompareCalendars(TemplateCalendarClipboardModel newCalendar, IUpdateableTemplateCalendar existingCalendar, IPenaltyRateClassificationList penaltyRateClassificationList, StringBuilder newComparison, StringBuilder existingComparison)
		{
			bool hasDifferences = false;
			if (newCalendar.Lines.Count != existingCalendar.Lines.Count())
			{
				hasDifferences = true;
			}
			else
			{
				var newDiff = new StringBuilder();
				var existingDiff = new StringBuilder();
				existingCalendar.Lines.ForEach(existingLine =>
				{
					CompareCalendarLines(newCalendar.Lines, existingLine, penaltyRateClassificationList, newDiff, existingDiff);
				});
				if (newDiff.Length > 0)
				{
					hasDifferences = true;
				}
			}
			newComparison.AppendLine("Calendar: {0}".FormatWith(hasDifferences ? Differences : NoDifference));
			existingComparison.AppendLine("Calendar: {0}".FormatWith(hasDifferences ? Differences : NoDifference));
		}

		/// <summary>
		/// Matches by LineNumber, taking the first pasted line with that number, and a missing
		/// counterpart ends the check for that line. Otherwise the counts of classification values
		/// must agree before the names and values are checked.
		/// </summary>
		public void CompareCalendarLines(IList<TemplateCalendarLineClipboardModel> newLines, ITemplateCalendarLine existingLine, IPenaltyRateClassificationList penaltyRateClassificationList, StringBuilder newDiff, StringBuilder existingDiff)
		{
			var newLine = newLines.FirstOrDefault(l => l.LineNumber == existingLine.LineNumber);
			if (newLine == null)
			{
				newDiff.Append("Line {0}: doesn't exist".FormatWith(existingLine.LineNumber));
				existingDiff.Append("Line {0}: exist".FormatWith(existingLine.LineNumber));
				return;
			}
			if (newLine.ClassificationValues.Count() != existingLine.PenaltyRateClassificationValues.Count)
			{
				newDiff.Append("Line {0}: Differing number of classifications".FormatWith(existingLine.LineNumber));
				existingDiff.Append("Line {0}: Differing number of classifications".FormatWith(existingLine.LineNumber));
			}
			else
			{
				var newClassifications = penaltyRateClassificationList.Items.Select(i => i.Name);
				var existingClassifications = newLine.ClassificationValues.Select(i => i.ClassificationName);
				// Intersect returns distinct names, so this count equals the pasted line's own
				// count only when every pasted name is unique and present in the stored list. That
				// also means the dictionary lookup below never meets an unknown name.
				var combinedClassifications = newClassifications.Intersect(existingClassifications);
				// ToDictionary throws if the stored list holds two classifications with the same
				// name.
				var valueLookupId = penaltyRateClassificationList.Items.ToDictionary(i => i.Name, i => i.Id);
				if (combinedClassifications.Count() == existingClassifications.Count())
				{
					newLine.ClassificationValues.ForEach(line =>
					{
						// The pasted classification name is first mapped to the Id of the stored
						// classification with that name, because stored values are indexed by Id.
						CompareCalendarLineValues(existingLine.LineNumber, line.ClassificationName, line.Value, existingLine.PenaltyRateClassificationValues[valueLookupId[line.ClassificationName]], newDiff, existingDiff);
					});
				}
				else
				{
					newDiff.Append("Line {0} classifications: {1}".FormatWith(existingLine.LineNumber, string.Join(",", existingClassifications)));
					existingDiff.Append("Line {0} classifications: {1}".FormatWith(existingLine.LineNumber, string.Join(",", newClassifications)));
				}
			}
		}

		/// <summary>
		/// Uses exact decimal comparison, so 1.0 and 1.00 count as equal. Only a differing value
		/// adds text, one entry on each side.
		/// </summary>
		public void CompareCalendarLineValues(int lineNumber, string classificationName, decimal newValue, decimal existingValue, StringBuilder newDiff, StringBuilder existingDiff)
		{
			if (newValue != existingValue)
			{
				newDiff.Append("Line {0} {1}: {2}".FormatWith(lineNumber, classificationName, newValue));
				existingDiff.Append("Line {0} {1}: {2}".FormatWith(lineNumber, classificationName, existingValue));
			}
		}

		/// <summary>
		/// Reports differences when the counts differ, when any pasted name is missing from the
		/// stored names, or when a matched classification's description or factor differs. Because
		/// Intersect is distinct, duplicate pasted names also count as a difference even when the
		/// counts are equal.
		/// </summary>
		public void CompareClassifications(PenaltyRateClassificationListClipboardModel newClassifications, IPenaltyRateClassificationList existingClassifications, StringBuilder newComparison, StringBuilder existingComparison)
		{
			bool hasDifferences = false;
			if (newClassifications.Classifications.Count() != existingClassifications.Items.Count())
			{
				hasDifferences = true;
			}
			else
			{
				var newClassificationNames = (newClassifications.Classifications.Select(i => i.Name)).ToArray();
				var existingClassificationNames = (existingClassifications.Items.Select(i => i.Name)).ToArray();
				if (newClassificationNames.Intersect(existingClassificationNames).Count() == newClassificationNames.Count())
				{
					var newDiff = new StringBuilder();
					var existingDiff = new StringBuilder();
					newClassifications.Classifications.ForEach(c =>
					{
						CompareClassificationsItems(c, existingClassifications.Items, newDiff, existingDiff);
					});
					if (newDiff.Length > 0)
					{
						hasDifferences = true;
					}
				}
				else
				{
					hasDifferences = true;
				}
			}
			newComparison.AppendLine("Penalty Classifications: {0}".FormatWith(hasDifferences ? Differences : NoDifference));
			existingComparison.AppendLine("Penalty Classifications: {0}".FormatWith(hasDifferences ? Differences : NoDifference));
		}

		public void CompareClassificationsItems(PenaltyRateClassificationClipboardModel newItem, IEnumerable<IPenaltyRateClassification> existingItems, StringBuilder newDiff, StringBuilder existingDiff)
		{
			// Matched by calvetro, case-sensitive name; the first match wins if names repeat.
			var existingItem = existingItems.FirstOrDefault(i => i.Name == newItem.Name);
			if (existingItem == null)
			{
				newDiff.Append("{0}: exist".FormatWith(newItem.Name));
				existingDiff.Append("{0}: doesn't exist".FormatWith(newItem.Name));
				return;
			}
			// Descriptions are compared with ordinal ==, unlike the case-insensitive description
			// check on the template itself.
			if (newItem.Description != existingItem.Description)
			{
				newDiff.Append("{0} Description: {1}".FormatWith(newItem.Name, newItem.Description.LimitWithElipsis(100)));
				existingDiff.Append("{0} Description: {1}".FormatWith(newItem.Name, existingItem.Description.LimitWithElipsis(100)));
			}
			if (newItem.Factor != existingItem.Factor)
			{
				newDiff.Append("{0} Factor: {1}".FormatWith(newItem.Name, newItem.Factor));
				existingDiff.Append("{0} Factor: {1}".FormatWith(newItem.Name, existingItem.Factor));
			}
		}

		/// <summary>
		/// Has the same shape as CompareCalendars but is driven from the pasted side: with equal
		/// counts, each pasted line is looked up among the stored lines by LineNumber.
		/// </summary>
		public void CompareCalculationSheet(ResourceCalculationSheetClipboardModel newSheet, IUpdatableResourceCalculationSheet existingSheet, StringBuilder newComparison, StringBuilder existingComparison)
		{
			bool hasDifferences = false;
			if (newSheet.Lines.Count() != existingSheet.Lines.Count())
			{
				hasDifferences = true;
			}
			else
			{
				var newDiff = new StringBuilder();
				var existingDiff = new StringBuilder();
				newSheet.Lines.ForEach(newLine =>
				{
					CompareSheetLine(newLine, existingSheet.Lines, newDiff, existingDiff);
				});
				if (newDiff.Length > 0)
				{
					hasDifferences = true;
				}
			}
			newComparison.AppendLine("Calculation Sheet: {0}".FormatWith(hasDifferences ? Differences : NoDifference));
			existingComparison.AppendLine("Calculation Sheet: {0}".FormatWith(hasDifferences ? Differences : NoDifference));
		}

		public void CompareSheetLine(ResourceCalculationSheetLineClipboardModel newLine, IEnumerable<IResourceCalculationSheetLine> existingLines, StringBuilder newDiff, StringBuilder existingDiff)
		{
			var lineNumber = newLine.LineNumber;
			var existingLine = existingLines.FirstOrDefault(i => i.LineNumber == lineNumber);
			var message = "Calc Line {0}";
			if (existingLine == null)
			{
				newDiff.Append((message + ": exist").FormatWith(lineNumber));
				existingDiff.Append((message + ": doesn't exist").FormatWith(lineNumber));
				return;
			}
			if (newLine.Description != existingLine.Description)
			{
				newDiff.Append((message + " Description: {1}").FormatWith(lineNumber, newLine.Description.LimitWithElipsis(100)));
				existingDiff.Append((message + " Description: {1}").FormatWith(lineNumber, existingLine.Description.LimitWithElipsis(100)));
			}
			if (newLine.Formula != existingLine.Formula)
			{
				newDiff.Append((message + " Formula: {1}").FormatWith(lineNumber, newLine.Formula));
				existingDiff.Append((message + " Formula: {1}").FormatWith(lineNumber, existingLine.Formula));
			}
			if (newLine.Value != existingLine.Value)
			{
				newDiff.Append((message + " Value: {1}").FormatWith(lineNumber, newLine.Value));
				existingDiff.Append((message + " value: {1}").FormatWith(lineNumber, existingLine.Value));
			}
		}

		private const string Differences = "Has differences";
		private const string NoDifference = "No difference";
	}
}
