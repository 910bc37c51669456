/*
 * Turns a multicolumn paste grid into resource clipboard models, one per selected row. A static
 * constructor maps ResourceClipboardModel properties to ResourceFields values once. BuildFrom then
 * resolves each column header to a field with GetFieldEnum, turns the cell text into a
 * field-specific value with GetFieldValue, and writes it with SetField. SetField either merges the
 * value into a collection on the model, or converts it and sets the mapped property by reflection.
 * Headers that match a user-defined column name or a unit-per-unit key take precedence over enum
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Client.Helpers.Resources;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.CopyPaste
{
    public static class ResourceClipboardModelFactory
    {
        /// <summary>
        /// Keyed by field. SetField throws for any field that has no entry here, including the
        /// collection fields it handles specially.
        /// </summary>
        private static readonly Dictionary<ResourceFields, ModelPropertyDescriptor> _modelProperties;

        private class ModelPropertyDescriptor
        {
            public PropertyInfo Property { get; set; }
            public ResourceFields MapToField { get; set; }
        }

        static ResourceClipboardModelFactory()
        {
            // Built once per process from the public properties of ResourceClipboardModel. A
            // property's MapToResourceFieldAttribute wins over its name, so a property can be
            // mapped to a field whose name differs from its own.
            _modelProperties = typeof(ResourceClipboardModel).GetProperties()
                                                             .Select(p =>
                                                             {
                                                                 var attr = p.GetCustomAttribute(typeof(MapToResourceFieldAttribute)) as MapToResourceFieldAttribute;
                                                                 if (attr != null)
                                                                 {
                                                                     var field = attr.ResourceType;

                                                                     return new ModelPropertyDescriptor
                                                                     {
                                                                         Property = p,
                                                                         MapToField = field
                                                                     };
                                                                 }
                                                                 else
                                                                 {
                                                                     if (Enum.TryParse<ResourceFields>(p.Name, out var field))
                                                                     {
                                                                         return new ModelPropertyDescriptor
                                                                         {
                                                                             Property = p,
                                                                             MapToField = field
                                                                         };
                                                                     }
                                                                 }
                                                                 // Properties with neither the attribute nor a name
                                                                 // that parses as a ResourceFields value are dropped
                                                                 // by WithoutNullElements, so no column can be pasted
                                                                 // into them.
                                                                 return null;
                                                             })
                                                             .WithoutNullElements()
                                                             .ToDictionaryWithCapacity(k => k.MapToField);
        }

        /// <summary>
        /// Lazy iterator: nothing, including the name inversion below, runs until the result is
        /// enumerated, and each enumeration creates models with fresh Ids. Cells are read by row
        /// position, so every column must hold a cell for each row.
        /// </summary>
        public static IEnumerable<ResourceClipboardModel> BuildFrom(
            MulticolumnPasteModel model, 
            ProjectSource projectSource, 
            string projectBaseCurrency,
            IReadOnlyDictionary<string, string> unitPerUnitColumnsByUnit,
            IReadOnlyDictionary<Guid, string> userDefinedColumnsById,
            CostEstimateCalculationMode costEstimateCalculationMode,
            IReadOnlyDictionary<string, CarbonProfileDataModel> caronProfilesByName)
        {
            // Inverted to map name to id so that a column header can be matched to a user-defined
            // column. The helpers below look headers up by name.
            var userDefinedColumnsByName = userDefinedColumnsById.ToDictionaryWithCapacity(item => item.Value, item => item.Key);

            for (int rowIndex = 0; rowIndex < model.Rows.Count; rowIndex++)
            {
                var row = model.Rows[rowIndex];
                // Unselected rows produce no model, so the output holds one model per selected
                // row, in row order.
                if (!row.IsSelected)
                {
                    continue;
                }
                // Every pasted resource starts as type Other, with the project's base currency and
                // the given cost estimate mode. A matching column later overwrites these when its
                // value converts to a non-null value.
                var exportModel = new ResourceClipboardModel
                {
                    Id = Guid.NewGuid(),
                    CostEstimate = new CostEstimateDetailsClipboardModel
                    {
                        Mode = costEstimateCalculationMode
                    },
                    ResourceType = ResourceType.Other,
                    ProjectSource = new ProjectSourceClipboardModel(projectSource.ProjectId, projectSource.ProjectName),
                    CurrencyCode = projectBaseCurrency,
                };

                // Columns whose header resolves to 0, the default, are ignored. The field is
                // resolved a second time inside the loop because the filter does not pass it on.
                model.Columns.Where(c => GetFieldEnum(c.FieldName, unitPerUnitColumnsByUnit, userDefinedColumnsByName) != default)
                             .ForEach(column =>
                             {
                                 var field = GetFieldEnum(column.FieldName, unitPerUnitColumnsByUnit, userDefinedColumnsByName);

                                 var cellValue = column.Cells[rowIndex].Data;
                                 if (field == ResourceFields.Unit)
                                 {
                                     cellValue = cellValue.ToUpper();//enforce upper case for units.
                                 }

                                 // For example, a header that names a unit-per-unit column with
                                 // cell text 2.5 yields a one-entry dictionary from header to
                                 // "2.5". SetField parses it and appends it as a unit multiplier.
                                 var value = GetFieldValue(field, column.FieldName, cellValue, userDefinedColumnsByName, caronProfilesByName);
                                 SetField(field,
                                          exportModel,
                                          value,
                                          caronProfilesByName);
                             });

                yield return exportModel;
            }
        }

        /// <summary>
        /// Checks user-defined column names first, then unit-per-unit keys, then an exact
        /// ResourceFields name. A user column named like an enum member is therefore treated as a
        /// user column.
        /// </summary>
        private static ResourceFields GetFieldEnum(string field, IReadOnlyDictionary<string, string> unitPerUnitColumnsByUnit, IReadOnlyDictionary<string, Guid> userDefinedColumnsByUnit)
        {
            if (userDefinedColumnsByUnit.ContainsKey(field))
            {
                return ResourceFields.UserColumnValues;
            }

            if (unitPerUnitColumnsByUnit.ContainsKey(field))
            {
                return ResourceFields.UnitsPerUnit;
            }
            if (Enum.TryParse<ResourceFields>(field, out var enumField))
            {
                return enumField;
            }
            // 0 is default(ResourceFields), which BuildFrom treats as unmapped.
            return 0;
        }

        private static object GetFieldValue(
            ResourceFields field,
            string fieldString,
            string value,
            Dictionary<string, Guid> userDefinedColumnsByName,
            IReadOnlyDictionary<string, CarbonProfileDataModel> carbonProfilesByName)
        {
            switch (field)
            {
                case ResourceFields.UserColumnValues:
                    // The lookup cannot miss here, because GetFieldEnum returns UserColumnValues
                    // only when the header is a key of this same dictionary.
                    return new Dictionary<Guid, string>
                    {
                        { userDefinedColumnsByName[fieldString], value }
                   };
                case ResourceFields.UnitsPerUnit:
                    return new Dictionary<string, string>
                    {
                        { fieldString, value}
                    };
                case ResourceFields.CarbonProfileAllocations:
                    // Both the success flag and the error messages are ignored, and the out array
                    // is returned as it is.
                    CarbonProfileClipboardHelper.TryGetCarbonProfileAllocations(
                        value,
                        carbonProfilesByName,
                        out CarbonProfileAllocationClipboardModel[] carbonProfileAllocations,
                        out string[] _);
                    return carbonProfileAllocations;
                default:
                    // Every other field passes the raw cell text on for SetField to convert.
                    return value;
            }
        }

        /// <summary>
        /// Collection fields are merged into the collections already on the model rather than
        /// replaced, so several columns can fill one collection. All other fields are converted to
        /// the property's type and set by reflection.
        /// </summary>
        private static void SetField(ResourceFields field, ResourceClipboardModel model, object value, IReadOnlyDictionary<string, CarbonProfileDataModel> caronProfilesByName)
        {
            if (!_modelProperties.TryGetValue(field, out var property))
            {
                throw new InvalidOperationException($"Cannot map resource field {field}");
            }

            switch (field)
            {
                case ResourceFields.UserColumnValues:
                    // Nothing is added when the model has no UserColumnValues collection, or when
                    // the value is not a non-empty Guid-keyed dictionary.
                    if (value is not Dictionary<Guid, string> userColumns || userColumns.IsNullOrEmpty() || model.UserColumnValues.IsNull())
                    {
                        return;
                    }
                    var colValue = userColumns.FirstOrDefault();
                    // Only the first entry is used, since GetFieldValue builds one-entry
                    // dictionaries. A later column with the same id replaces the earlier value.
                    model.UserColumnValues.AddOrUpdate(colValue.Key, colValue.Value);
                    return;
                case ResourceFields.UnitsPerUnit:
                    if (value is not Dictionary<string, string> unitsPerUnit || unitsPerUnit.IsNullOrEmpty() || model.UnitsPerUnit.IsNull())
                    {
                        return;
                    }
                    var unitPerUnitValue = unitsPerUnit.FirstOrDefault();
                    // Parsed with the current culture. Text that is not a number adds no entry and
                    // raises no error.
                    if (decimal.TryParse(unitPerUnitValue.Value, out decimal unitMultiplier))
                    {
                        model.UnitsPerUnit.Add(new ResourceUnitPerUnitClipboardModel
                        {
                            Unit = unitPerUnitValue.Key,
                            UnitMultiplier = unitMultiplier,
                        });
                    }
                    return;
                case ResourceFields.CarbonProfileAllocations:
                    // Replaces any earlier allocations, and the cast passes null through
                    // unchanged.
                    model.CarbonProfileAllocations = (CarbonProfileAllocationClipboardModel[])value;
                    return;
                default:
                    break;
            }

            // Handles plain fields such as enums and numbers given as cell text. A null result
            // leaves the property at its initializer or earlier value.
            var convertedValue = ConvertIt.To(property.Property.PropertyType, value);

            if (convertedValue != null)
            {
                property.Property.SetValue(model, convertedValue);
            }
        }

    }
}
