/*
 * Compares a take-off set pasted from the clipboard with the sets already in the project and
 * reports name or reference conflicts plus field-level differences. GetConflicts looks the pasted
 * item up by name and by reference, settles on one matching existing set, and then runs the
 * define, attribute, line-count and line comparisons against it. Each helper writes what it finds
 * into the inherited Parser, and GetConflicts copies Parser's two accumulated difference texts
 * into the returned DTO only after all helpers have run. In every AddDifference call the existing
 * side is passed before the new side.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    internal class TakeOffSetComparer : Comparer
    {
        public TakeOffSetComparer(ILogic logic) : base(logic)
        {
            // Sets the inherited Parser's format string once, in the constructor, so it is in
            // place before any difference is recorded by this instance.
            Parser.FormatString = CommonConstants.DifferenceFormatStringUsingNullDeliminator;
        }

        public TakeOffSetsConflictDto GetConflicts(TakeOffSetClipboardModel item,
            Dictionary<string, ITakeOffSet> takeOffsByName,
            Dictionary<string, ITakeOffSet> takeOffsByReference)
        {
            ITakeOffSet existingItem = null;
            // The Existing* fields start as the pasted item's own values and are overwritten only
            // by the branches below that find a matching set. When neither name nor reference
            // conflicts, existingItem stays null and no deep comparison runs.
            var areConflicted = new TakeOffSetsConflictDto()
            {
                TakeOffSetName = item.Name,
                ReferenceName = item.ReferenceName,
                NameIsConflicting = takeOffsByName.ContainsKey(item.Name),
                ReferenceIsConflicting = takeOffsByReference.ContainsKey(item.ReferenceName),
                ExistingItemName = item.Name,
                ExistingDescription = item.Description,
                ExistingItemReference = item.ReferenceName
            };
            // Name matches but reference is new: the set found by name is the counterpart, so its
            // reference is reported as a difference.
            if (areConflicted.NameIsConflicting && !areConflicted.ReferenceIsConflicting)
            {
                existingItem = takeOffsByName[item.Name];
                areConflicted.ExistingItemReference = existingItem.ReferenceName;
                areConflicted.ExistingDescription = existingItem.Description;
                Parser.AreNotEqual(() => existingItem.ReferenceName, () => item.ReferenceName);
            }
            // Reference matches but name is new: the set found by reference is the counterpart,
            // and its name and description are compared.
            if (!areConflicted.NameIsConflicting && areConflicted.ReferenceIsConflicting)
            {
                existingItem = takeOffsByReference[item.ReferenceName];
                areConflicted.ExistingItemName = existingItem.Name;
                areConflicted.ExistingDescription = existingItem.Description;
                Parser.AreNotEqual(() => existingItem.Name, () => item.Name);
                Parser.AreNotEqual(() => existingItem.Description, () => item.Description);
            }
            // Both keys match: the set found by reference is taken first. Because != on the
            // interface type compares references, a name that maps to a different set records one
            // difference and clears existingItem, so the deep comparison is skipped.
            if (areConflicted.NameIsConflicting && areConflicted.ReferenceIsConflicting)
            {
                existingItem = takeOffsByReference[item.ReferenceName];
                areConflicted.ExistingDescription = existingItem.Description;
                if (takeOffsByName[item.Name] != existingItem)
                {
                    Parser.AddDifference("Name and Reference conflicts with multiple Take Off Sets", "Yes", "", "");
                    existingItem = null;
                }
            }
            if (existingItem != null)
            {
                AreDefinesEquivalent(item, existingItem);
                AreAttributesEquivalent(item, existingItem);
                // Lines are matched one by one only when the counts agree; for example, 12
                // existing lines against 10 pasted lines records just the count difference.
                var countsAreSame = AreLineCountEquivalent(item, existingItem);
                if (countsAreSame)
                {
                    AreLinesEquivalent(item, existingItem);
                }
            }
            // Taken last, so the texts include every difference recorded by the branches and
            // helpers above.
            areConflicted.ExistingTemplateDifferences = Parser.FirstItemDifferences.ToString();
            areConflicted.NewTemplateDifferences = Parser.SecondItemDifferences.ToString();
            return areConflicted;
        }

        private bool AreLinesEquivalent(TakeOffSetClipboardModel item, ITakeOffSet existingItem)
        {
            var isEquivalent = true;
            // ToDictionary throws on duplicate line numbers or duplicate attribute names in the
            // existing set.
            var existingLineLookup = existingItem.TakeOff.Lines.ToDictionary(i => i.LineNumber);
            var attributeNameLookup = existingItem.TakeOffAttributeList.Items.ToDictionary(i => i.Name, i => i.Id);
            // &= evaluates both sides, so a failed line does not stop the loop and every line
            // still records its differences.
            item.TakeOff.Lines.ForEach(line
                => isEquivalent &= IsLineEquivalent(line,
                           existingLineLookup,
                           attributeNameLookup,
                           "Line {0} -".FormatWith(line.LineNumber)));
            return isEquivalent;
        }

        private bool IsLineEquivalent(TakeOffLineClipboardModel line,
            Dictionary<int, ITakeOffLine> existingLineLookup,
            Dictionary<string, Guid> attributeNameLookup,
            string prefix)
        {
            var isEquivalent = true;
            // Lines are paired by LineNumber rather than position; a pasted line with no
            // counterpart records one difference and skips the field checks.
            if (!existingLineLookup.TryGetValue(line.LineNumber, out var existingLine))
            {
                Parser.AddDifference("Line number", "Doesn't exist", line.LineNumber.ToString(CultureInfo.InvariantCulture), prefix);
                return false;
            }
            isEquivalent &= !Parser.AreNotEqual(() => existingLine.Comment, () => line.Comment, prefix);
            isEquivalent &= !Parser.AreNotEqual(() => existingLine.Formula, () => line.Formula, prefix);
            isEquivalent &= !Parser.AreNotEqual(() => existingLine.Define, () => line.Define, prefix);
            isEquivalent &= !Parser.AreNotEqual(() => existingLine.IsBold, () => line.IsBold, prefix);
            isEquivalent &= !Parser.AreNotEqual(() => existingLine.IsItalics, () => line.IsItalics, prefix);
            isEquivalent &= !Parser.AreNotEqual(() => existingLine.IsUnderlined, () => line.IsUnderlined, prefix);
            var newItemAttributeNames = new HashSet<string>();
            line.Attributes.ForEach(attribute =>
            {
                newItemAttributeNames.Add(attribute.Name);
                // Attribute names are resolved through the set-level attribute list, because the
                // existing line's values are keyed by attribute Id.
                if (!attributeNameLookup.TryGetValue(attribute.Name, out var id))
                {
                    Parser.AddDifference("Attribute {0} Value".FormatWith(attribute.Name), "Doesn't exist", attribute.Value.ToString(), prefix);
                    isEquivalent = false;
                    return;
                }
                // If the existing line has no entry for that Id, nothing is recorded. Otherwise an
                // existing 2.5 against a pasted 3 records a difference, while null against null
                // counts as equal.
                if (existingLine.AttributeValues.TryGetValue(id, out decimal? value))
                {
                    if (value != attribute.Value)
                    {
                        Parser.AddDifference("Attribute {0} Value".FormatWith(attribute.Name), existingLine.AttributeValues[id].ToString(), attribute.Value.ToString(), prefix);
                        isEquivalent = false;
                    }
                }
            });
            // Reverse pass over set attributes the pasted line did not mention; only those holding
            // a non-null value on the existing line are reported as missing from the new side.
            attributeNameLookup.Keys
                .Where(i => !newItemAttributeNames.Contains(i))
                .ForEach(existingAttributeName =>
                {
                    if (existingLine.AttributeValues.TryGetValue(attributeNameLookup[existingAttributeName], out decimal? value)
                        && value.HasValue)
                    {
                        Parser.AddDifference("Attribute {0} Value".FormatWith(existingAttributeName), value.ToString(), "Doesn't exist", prefix);
                        isEquivalent = false;
                    }
                });
            return isEquivalent;
        }

        private bool AreDefinesEquivalent(TakeOffSetClipboardModel clipboardModel, ITakeOffSet existingItem)
        {
            var isEquivalent = true;
            // Keyed by define name, so duplicate names in the existing list make ToDictionary
            // throw.
            var existDefineLookup = existingItem.TakeOffDefineList.Items.ToDictionary(i => i.Name);
            var newDefineNames = new HashSet<string>();
            var takeOffPrefix = "{0} -".FormatWith(clipboardModel.Name);
            clipboardModel.TakeOffDefines.ForEach(define =>
            {
                var defineSpecificPrefix = "Define {0} -".FormatWith(define.Name);
                newDefineNames.Add(define.Name);
                // A missing define is reported under the take-off prefix, while field mismatches
                // below use the per-define prefix.
                if (!existDefineLookup.TryGetValue(define.Name, out ITakeOffDefine existingDefine))
                {
                    Parser.AddDifference("Define Name", "Doesn't exist", define.Name, takeOffPrefix);
                    isEquivalent = false;
                    return;
                }
                isEquivalent &= !Parser.AreNotEqual(() => existingDefine.Description, () => define.Description, defineSpecificPrefix);
                isEquivalent &= !Parser.AreNotEqual(() => existingDefine.Value, () => define.Value, defineSpecificPrefix);
            });
            // Existing defines absent from the clipboard are reported, but they do not change the
            // returned isEquivalent.
            existDefineLookup.Keys
                .Where(i => !newDefineNames.Contains(i))
                .ForEach(defineName =>
                {
                    Parser.AddDifference("Define Name", defineName, "Doesn't exist", takeOffPrefix);
                });
            return isEquivalent;
        }

        private bool AreLineCountEquivalent(TakeOffSetClipboardModel clipboardModel, ITakeOffSet existingItem)
        {
            var newLineCount = clipboardModel.TakeOff.Lines.Count;
            // The existing set exposes its lines as a sequence, so they are counted with LINQ
            // Count() instead of a Count property.
            var existingCount = existingItem.TakeOff.Lines.Count();
            var result = existingCount == newLineCount;
            var prefix = "{0} -".FormatWith(clipboardModel.Name);
            if (!result)
            {
                Parser.AddDifference("Number of Lines", existingCount.ToString(CultureInfo.InvariantCulture), newLineCount.ToString(CultureInfo.InvariantCulture), prefix);
            }
            return result;
        }

        private bool AreAttributesEquivalent(TakeOffSetClipboardModel clipboardModel, ITakeOffSet existingItem)
        {
            var isEquivalent = true;
            var existingAttributeLookup = existingItem.TakeOffAttributeList.Items.ToDictionary(i => i.Name);
            var newAttributeNames = new HashSet<string>();
            var takeOffPrefix = "{0} -".FormatWith(clipboardModel.Name);
            // Only the clipboard attributes are walked, so existing attributes missing from the
            // clipboard are not reported here.
            clipboardModel.TakeOffAttributes.ForEach(attribute =>
            {
                newAttributeNames.Add(attribute.Name);
                if (!existingAttributeLookup.TryGetValue(attribute.Name, out ITakeOffAttribute existingAttribute))
                {
                    Parser.AddDifference("Attribute Name", "Doesn't exist", attribute.Name, takeOffPrefix);
                    isEquivalent = false;
                    return;
                }
                // Unlike the other checks, the description comparison passes no prefix.
                isEquivalent &= !Parser.AreNotEqual(() => existingAttribute.Description, () => attribute.Description);
            });
            return isEquivalent;
        }
    }
}
