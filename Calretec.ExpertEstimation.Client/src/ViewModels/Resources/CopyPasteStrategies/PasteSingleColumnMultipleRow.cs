/*
 * Pastes one clipboard column, one value per row, into a single field of the selected resource
 * rows. Paste parses the field name, optionally drops a heading row and upper-cases names, then
 * StandardisePasteData refreshes project lookups and fits the row count to the targets. Each value
 * is converted per field, and a target whose value is rejected gets no entry. Read-only targets
 * are then removed, and Name and Code values are checked for duplicates. The surviving pairs go to
 * the update strategy whose metadata matches the field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Helpers.Resources;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.CopyPasteStrategies
{
    /// <summary>
    /// Registered for the single-column, multi-row clipboard format through the attribute.
    /// </summary>
    [PasteStrategy(ClipboardDataFormats.SingleColumnMultipleRow)]
    public class PasteSingleColumnMultipleRow : PasteStrategy<PasteData<ResourceItemViewModel>>
    {
        /// <summary>
        /// Candidate update strategies with their metadata; Paste uses the first one whose field
        /// type and field flags match the pasted field.
        /// </summary>
        private readonly IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> _updateStrategies;
        private readonly ICurrencyProvider _currencyProvider;
        private readonly IResourceProvider _resourceProvider;
        private readonly IResourceCalculationTemplatesProvider _resourceCalculationTemplatesProvider;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly ICarbonProfilesProvider _carbonProfilesProvider;
        private readonly IUserColumnsProvider _userColumnsProvider;

        /// <summary>
        /// State names accepted for group resources, matched case-insensitively, so "finished" maps
        /// to ResourceState.Finished.
        /// </summary>
        private readonly IDictionary<string, ResourceState> _groupResourceStates = new Dictionary<string, ResourceState>(StringComparer.InvariantCultureIgnoreCase)
        {
            {"Finished", ResourceState.Finished},
            {"Unfinished", ResourceState.Unfinished},
            {"Check", ResourceState.Check}
        };

        /// <summary>
        /// State names accepted for non-group resources; a group-only name such as "Check" is
        /// rejected for these rows.
        /// </summary>
        private readonly IDictionary<string, ResourceState> _baseResourceStates = new Dictionary<string, ResourceState>(StringComparer.InvariantCultureIgnoreCase)
        {
            {"Plugged", ResourceState.Plugged},
            {"Unplugged", ResourceState.Unplugged},
            {"Confirmed", ResourceState.Confirmed}
        };

        /// <summary>
        /// The fields from here down are refilled by CollectRequiredProjectData at the start of
        /// every paste, so each paste validates against current project data.
        /// </summary>
        private string[] _projectCurrencyCodes;
        private Dictionary<string, Guid> _templateIdLookup;
        private Dictionary<Guid, ClientInfrastructure.Models.Resources.FolderModel> _foldersById;
        private Dictionary<Guid, ResourceType> _resourceTypeByFolderId;
        private HashSet<string> _resourceNames;
        private HashSet<string> _resourceCodes;

        public PasteSingleColumnMultipleRow(
            IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> updateStrategies,
            ICurrencyProvider currencyProvider,
            IResourceProvider resourceProvider,
            IResourceCalculationTemplatesProvider resourceCalculationTemplatesProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            IUserColumnsProvider userColumnsProvider,
            ICarbonProfilesProvider carbonProfilesProvider)
        {
            _updateStrategies = updateStrategies;
            _currencyProvider = currencyProvider;
            _resourceProvider = resourceProvider;
            _resourceCalculationTemplatesProvider = resourceCalculationTemplatesProvider;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _userColumnsProvider = userColumnsProvider;
            _carbonProfilesProvider = carbonProfilesProvider;
        }

        public override void Paste(Guid lockScope, PasteData<ResourceItemViewModel> pasteData)
        {
            var incomingData = pasteData.ParsedCsv.ParsedRowsWithoutHeader;
            // With no rows, one empty string is pasted instead, and StandardisePasteData may
            // repeat it across the selected rows.
            incomingData = incomingData.IsNullOrEmpty() ? new[] { string.Empty } : incomingData;

            var userColumnIdLookup = _userColumnsProvider.ResourceUserColumns
                .ToDictionaryWithCapacity(i => i.UniqueDisplayColumnName, i => i.Id);

            // A column that is a user column becomes UserColumnValues; any other name must be a
            // ResourceFields member, or Enum.Parse throws.
            var field = GetFieldEnum(pasteData.Field, userColumnIdLookup);

            // Runs before upper-casing and standardising, so a copied heading is not treated as an
            // allocation value.
            GetIncomingDataMinusHeading(ref incomingData, field);

            if (field == ResourceFields.Name && _currentProjectInformationProvider.EnforceUpperCaseResourceNames)
            {
                ResourceClipboardDataUpdater.ModifyValuesToUpper(incomingData);
            }

            // Pairs each target with its converted value; targets whose value failed validation
            // have no entry.
            var validResourcesToPasteInto = StandardisePasteData(pasteData.Targets, incomingData, field).ToList();
            var finalTargets = pasteData.Targets.ToList();

            // Remove entries whose field is read-only
            var selectedResourceIndex = 0;
            // The index advances only when an entry is kept, because RemoveAt shifts the later
            // entries down into the current position.
            while (selectedResourceIndex < validResourcesToPasteInto.Count)
            {
                var target = validResourcesToPasteInto[selectedResourceIndex].Key;
                if (!target.IsFieldReadOnly(pasteData.Field))
                {
                    selectedResourceIndex++;
                    continue;
                }

                validResourcesToPasteInto.RemoveAt(selectedResourceIndex);
                finalTargets.RemoveAt(selectedResourceIndex);
            }

            if (!validResourcesToPasteInto.Any())
            {
                Alert.OfError("Paste Cell Failed", "No valid values could be pasted.");
                return;
            }

            if (field == ResourceFields.Name || field == ResourceFields.Code)
            {
                // Codes skip the uniqueness check when every pasted code is blank, so clearing the
                // codes of several rows at once is allowed; names are always checked.
                if (field != ResourceFields.Code || !validResourcesToPasteInto.All(kvp => ((string)kvp.Value).IsNullOrWhiteSpace()))
                {
                    // The comparison is culture-sensitive and case-sensitive: "A","A" fails, while
                    // "A","a" passes.
                    if (validResourcesToPasteInto.Select(d => (string)d.Value).Distinct(StringComparer.CurrentCulture).Count() != validResourcesToPasteInto.Count)
                    {
                        Alert.OfError("Paste Cell Failed", "The clipboard data contains the same value more than once. The selected column must contain unique data.");
                        return;
                    }
                }
            }

            // First throws if no registered strategy matches the field.
            var updateStrategy = _updateStrategies.First(m =>
                m.Metadata.FieldType == field.GetType() &&
                EnumExtensions.HasFlag<ResourceFields>(m.Metadata.Field, field)).Value;

            if (field == ResourceFields.UserColumnValues)
            {
                // The column's display name is mapped back to its id, and each value is wrapped as
                // a one-entry dictionary keyed by that id.
                var userColumnValueId = userColumnIdLookup[pasteData.Field];
                updateStrategy.Execute(lockScope, validResourcesToPasteInto.Select(d => d.Key).ToArray(), field,
                    validResourcesToPasteInto.Select(d => d.Value).Select(d => new Dictionary<Guid, string> { { userColumnValueId,  (string)d }}).ToArray(), null);
                return;
            }

            updateStrategy.Execute(lockScope, validResourcesToPasteInto.Select(d => d.Key).ToArray(), field,
                validResourcesToPasteInto.Select(d => d.Value).Select(d => d).ToArray(), null);
        }

        /// <summary>
        /// Only for carbon profile allocations: drops the first row when it equals the field's
        /// description text exactly, as happens when the heading was copied with the data.
        /// </summary>
        private void GetIncomingDataMinusHeading(ref string[] incomingData, ResourceFields field)
        {
            if (field != ResourceFields.CarbonProfileAllocations)
            {
                return;
            }

            var firstRowData = incomingData.FirstOrDefault();
            if (string.IsNullOrEmpty(firstRowData))
            {
                return;
            }

            if (string.Equals(firstRowData, field.ToDescription()))
            {
                incomingData = incomingData.Skip(1).ToArray();
            }
        }

        private KeyValuePair<ResourceItemViewModel, object>[] StandardisePasteData(IReadOnlyCollection<ResourceItemViewModel> targets, string[] dataRows, ResourceFields field)
        {
            // Must run before validation, because the Validate methods read the lookups it fills.
            CollectRequiredProjectData();

            var selectedRowCount = targets.Count;
            var incomingRowDiff = selectedRowCount - dataRows.Length;

            // A negative difference means more rows than targets, and the extra rows are dropped.
            // A positive difference means fewer rows, and they are repeated in order, except for
            // names, and for codes unless every code is blank.
            switch (incomingRowDiff)
            {
                case < 0:
                    dataRows = dataRows.Take(selectedRowCount).ToArray();
                    break;
                case > 0 when field != ResourceFields.Name && (field != ResourceFields.Code || dataRows.All(f => f.IsNullOrWhiteSpace())):
                {
                    var tempDataRows = new List<string>(dataRows);
                    var index = 0;
                    // Cycles through the original rows: rows "a","b" with 5 targets become
                    // a,b,a,b,a.
                    while (tempDataRows.Count < selectedRowCount)
                    {
                        tempDataRows.Add(dataRows[index]);
                        index = (index + 1) % dataRows.Length;
                    }

                    dataRows = tempDataRows.ToArray();
                    break;
                }
            }

            var carbonProfilesByName = _carbonProfilesProvider.GetCarbonProfilesByName();

            var rowsDone = 0;
            var pasteDataLookUp = new Dictionary<ResourceItemViewModel, object>();
            foreach (var target in targets)
            {
                // Reached when names or codes were not repeated, so the remaining targets get no
                // value.
                if (rowsDone >= dataRows.Length)
                {
                    break;
                }

                // The row counter advances even when the value is rejected, so each target stays
                // aligned with its own row.
                var itemViewModel = StandardiseIncomingPasteData(target, dataRows[rowsDone++], field, carbonProfilesByName);
                if (itemViewModel is not null)
                {
                    pasteDataLookUp.Add(target, itemViewModel);
                }
            }

            return pasteDataLookUp.WithoutNullElements(t => t.Value).ToArray();
        }

        private void CollectRequiredProjectData()
        {
            _projectCurrencyCodes = _currencyProvider.GetProjectCurrencies()
                .Select(c => c.CurrencyCode)
                .ToArray();

            // Template names match case-insensitively in the current culture.
            _templateIdLookup = _resourceCalculationTemplatesProvider.GetTemplates().ToDictionary(k => k.Name, v => v.Id, StringComparer.CurrentCultureIgnoreCase);
            _foldersById = _resourceProvider.GetLocalCategoryFolders().ToDictionary(k => k.Id, v => v);
            // Only root folders get a type: those whose name parses as a ResourceType, plus the
            // folder whose path equals the "Other" title, which maps to ResourceType.Other.
            _resourceTypeByFolderId = _resourceProvider.GetLocalCategoryFolders()
               .Where(i => i.ParentId == Guid.Empty && (Enum.TryParse<ResourceType>(i.Name, out _) || i.FolderPath == ClientInfrastructure.ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle))
               .ToDictionary(k => k.Id, v => Enum.TryParse(v.Name, out ResourceType currentResource) ? currentResource : ResourceType.Other);
            // These sets use the default comparer, but the Validate methods query them through
            // Enumerable.Contains with a culture comparer, which scans every element.
            _resourceNames = _resourceProvider.GetLocalResources().Select(r => r.Name).ToHashSet();
            _resourceCodes = _resourceProvider.GetLocalResources().Select(r => r.Code).ToHashSet();
        }

        private object StandardiseIncomingPasteData(ResourceItemViewModel target, string data, ResourceFields field, IReadOnlyDictionary<string, ClientInfrastructure.Models.CarbonProfiles.CarbonProfileDataModel> carbonProfilesByName)
        {
            switch (field)
            {
                case ResourceFields.Name:
                    return ValidateDataAsName(data);
                case ResourceFields.Code:
                    return ValidateDataAsCode(data);
                case ResourceFields.BaseRate:
                case ResourceFields.AppliedFactor:
                    // A blank rate or factor becomes an empty string; other text that is not a
                    // number becomes null and is rejected.
                    return string.IsNullOrWhiteSpace(data) ? string.Empty : ValidateDataAsNumber(data);
                case ResourceFields.State:
                    return ValidateDataAsState(target, data);
                case ResourceFields.BaseQuantity:
                    return ValidateDataAsBaseQuantity(target, data);
                case ResourceFields.UserColumnValues:
                    // User column values are taken as pasted, with no validation.
                    return data;
                case ResourceFields.FolderId:
                    return ValidateDataAsFolderPathId(target, data);
                case ResourceFields.CurrencyCode:
                    return ValidateDataAsCurrency(data);
                case ResourceFields.ResourceTemplateId:
                    return ValidateDataAsResourceTemplateId(data);
                case ResourceFields.CarbonProfileAllocations:
                    return ValidateDataAsCarbonProfileAllocations(data, carbonProfilesByName);
                default:
                    return data;
            }
        }

        /// <summary>
        /// Only the parsed allocations are returned; the helper's second out value and its success
        /// flag are ignored.
        /// </summary>
        private object ValidateDataAsCarbonProfileAllocations(
            string data,
            IReadOnlyDictionary<string, ClientInfrastructure.Models.CarbonProfiles.CarbonProfileDataModel> carbonProfilesByName)
        {
            CarbonProfileClipboardHelper.TryGetCarbonProfileAllocations(data, carbonProfilesByName, out var carbonProfileData, out _);
            return carbonProfileData;
        }

        private object ValidateDataAsCode(string data)
        {
            // A code already used by a local resource is rejected. A blank code is always accepted.
            return data.IsNullOrWhiteSpace() || !_resourceCodes.Contains(data, StringComparer.CurrentCulture) ? data : null;
        }

        /// <summary>
        /// A name is rejected when it is blank or equals an existing local resource name under a
        /// case-sensitive, culture-aware comparison.
        /// </summary>
        private object ValidateDataAsName(string data)
        {
            return !_resourceNames.Contains(data, StringComparer.CurrentCulture) && !data.IsNullOrWhiteSpace() ? data : null;
        }

        private object ValidateDataAsResourceTemplateId(string data)
        {
            // Maps a template name to its id as a string; an unknown name gives null and the row
            // is rejected.
            return !_templateIdLookup.TryGetValue(data, out var templateId) ? null : templateId.ToString();
        }

        private object ValidateDataAsCurrency(string data)
        {
            // Membership is case-insensitive, but the text is returned as pasted, so "gbp" passes
            // as "gbp".
            return !_projectCurrencyCodes.Contains(data, StringComparer.InvariantCultureIgnoreCase)
                ? null
                : data;
        }

        private object ValidateDataAsNumber(string data)
        {
            var parsed = AssignmentInspector.CanConvertStringToDecimal(data, out var parsedDecimal);

            // The null is cast to decimal?, so both branches of the conditional have one type;
            // when it is boxed to object it becomes plain null, which marks the value as rejected.
            return !parsed ? (decimal?)null : parsedDecimal;
        }

        private object ValidateDataAsState(ResourceItemViewModel target, string data)
        {
            // A state valid only for the other kind of resource falls through to null, for example
            // "Plugged" on a group row.
            if (target.IsGroupResource && _groupResourceStates.TryGetValue(data, out var groupResourceState))
            {
                return groupResourceState;
            }

            if (!target.IsGroupResource && _baseResourceStates.TryGetValue(data, out var baseResourceState))
            {
                return baseResourceState;
            }

            return null;
        }

        private object ValidateDataAsBaseQuantity(ResourceItemViewModel target, string data)
        {
            // A base quantity is accepted only for resources whose type is Group; on any other row
            // the value is rejected.
            return target.ResourceType != ResourceType.Group
                ? null
                : ValidateDataAsNumber(data);
        }

        private object ValidateDataAsFolderPathId(ResourceItemViewModel target, string data)
        {
            // Folders are matched by full path, ignoring case; when several share a path, the
            // first one in the dictionary is used.
            var folderMatch = _foldersById.Values.FirstOrDefault(f => string.Equals(f.FolderPath, data, StringComparison.CurrentCultureIgnoreCase));

            if (folderMatch is null)
            {
                return null;
            }

            var folderMatchResourceType = ResolveFolderResourceType(folderMatch);

            // Rejects a move between the group and non-group hierarchies: a group can only go to a
            // folder under the Group root, and other resources only outside it.
            if (target.IsGroupResource && folderMatchResourceType != ResourceType.Group ||
                !target.IsGroupResource && folderMatchResourceType == ResourceType.Group)
            {
                return null;
            }

            return folderMatch.Id;
        }

        /// <summary>
        /// Walks up through the parent folders until it reaches a root folder that has a known
        /// type; a subfolder inherits its root's type.
        /// </summary>
        private ResourceType ResolveFolderResourceType(ClientInfrastructure.Models.Resources.FolderModel folderMatch)
        {
            if (!_resourceTypeByFolderId.ContainsKey(folderMatch.Id))
            {
                return ResolveFolderResourceType(_foldersById[folderMatch.ParentId]);
            }

            return _resourceTypeByFolderId[folderMatch.Id];
        }

        /// <summary>
        /// User column names are checked first, so a user column whose name equals a ResourceFields
        /// member is treated as a user column.
        /// </summary>
        private ResourceFields GetFieldEnum(string field, Dictionary<string, Guid> columnLookup)
        {
            if (columnLookup.ContainsKey(field))
            {
                return ResourceFields.UserColumnValues;
            }

            return (ResourceFields)Enum.Parse(typeof(ResourceFields), field);
        }
    }
}
