/*
 * Builds the resources report model from a project DTO and the user's report options. Create
 * stores the options and the chosen column and factor sets in fields, then keeps only the
 * resources the filter selects. From that set it builds a flat listing, per-type, per-category and
 * per-supplier sections, totals, and summed unit and carbon lookups. The private helpers read
 * _reportOptionsVm for filtering, sorting and grouping, so they depend on Create having set it
 * first. Each call to Create overwrites that shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.Resources;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Resource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    /// <summary>
    /// One instance is bound to a single report DTO; Create can be called with different option
    /// sets against the same data.
    /// </summary>
    public class ProjectResourcesReportModelFactory : IProjectResourcesReportModelFactory
    {
        private readonly IReportInformationModelFactory _informationModelFactory;
        private readonly ProjectResourcesReportDto _dto;

        /// <summary>
        /// Set at the start of Create and read later by the filter, sort and totals helpers; it is
        /// null until Create has run.
        /// </summary>
        private ResourcesReportOptionsViewModel _reportOptionsVm;

        /// <summary>
        /// Grouping key for resources with a blank supplier; the same string is the key removed
        /// when only resources with a supplier are wanted.
        /// </summary>
        private const string UnassignedSupplierValue = "No Subcontractor/Supplier";
        /// <summary>
        /// These four selections are only copied into the output model; they do not affect which
        /// resources are included.
        /// </summary>
        private ISet<string> _selectedUserColumns;
        private ISet<string> _selectedUnitTotalColumns;
        private ISet<string> _selectedUnitRateColumns;
        private IReadOnlyCollection<ItemSelectionModel> _selectedFactors;

        public ProjectResourcesReportModelFactory(
            IReportInformationModelFactory informationModelFactory,
            ProjectResourcesReportDto dto
        )
            : base() {
            _informationModelFactory = informationModelFactory;
            _dto = dto;
        }

        /// <summary>
        /// Filtering happens once here, and every section is built from the same selectedResources
        /// array, so all sections show one consistent subset.
        /// </summary>
        public ProjectResourcesReportModel Create(ResourcesReportOptionsViewModel optionsViewModel) {
            _reportOptionsVm = optionsViewModel;

            _selectedUserColumns = optionsViewModel.UserDefinedColumns.SelectedItemNames;

            _selectedUnitTotalColumns = optionsViewModel.UnitTotalsToDisplay.SelectedItemNames;
            _selectedUnitRateColumns = optionsViewModel.UnitRatesToDisplay.SelectedItemNames;
            _selectedFactors = optionsViewModel.FactorsToDisplay.GetSelectedItems();

            // Filter by the filters selected
            var selectedResourceIds = _reportOptionsVm.ItemsFilter
                .Items.Where(i => i.IsSelected)
                .Select(i => i.ResourceId)
                .ToHashSet();
            //selected
            var selectedResources = _dto.ProjectResources
                .Where(r => FilterProjectFilterResources(r, selectedResourceIds))
                .ToArray();
            //base of selected
            var selectedBaseResources = GetBaseResource(selectedResources);

            // Suppliers that are null, empty or whitespace all fall into one group. For example,
            // suppliers "Acme", "" and null give the keys "Acme" and UnassignedSupplierValue.
            var selectedResourcesBySuppliers = selectedResources
                .GroupBy(i => GetSupplier(i.Supplier))
                .ToDictionary(i => i.Key, i => i.ToArray());

            // Removing the key here also drops those resources from the supplier totals, because
            // CreateTotalsReportModel rebuilds its set from this dictionary when grouping by
            // supplier.
            if (_reportOptionsVm.ReportOptionsModel.ShowOnlyResourcesWithSupplier) {
                selectedResourcesBySuppliers.Remove(UnassignedSupplierValue);
            }

            // Totals receives the non-group resources plus the supplier lookup, so its source
            // depends on the grouping option.
            return new ProjectResourcesReportModel {
                ResourcesReport = CreateResourcesReport(selectedResources),
                ResourceTypes = CreateTypeReport(selectedResources),
                ResourceCategoriesReport = CreateCategoriesReport(selectedResources),
                ResourceSupplierReport = CreateSuppliersReport(selectedResourcesBySuppliers),
                Totals = CreateTotalsReportModel(selectedBaseResources, selectedResourcesBySuppliers),

                ResourceReportGrouping = _reportOptionsVm.ReportOptionsModel.GroupBy,
                UserDefinedColumns = _selectedUserColumns.ToArray(),
                DisplayedUnitTotalColumns = _selectedUnitTotalColumns.ToArray(),
                DisplayedUnitRateColumns = _selectedUnitRateColumns.ToArray(),
                DisplayedCarbonFactors = _selectedFactors,
                UnitRates = GetUnitsRates(selectedResources),
                UnitTotals = GetUnitsTotals(selectedResources),
                CarbonFactorUsage = GetCarbonFactorUsage(selectedResources),
                ReportInformation = _informationModelFactory.BuildModel(
                    _dto.HasProjectWarnings,
                    _dto.HasProjectErrors,
                    _dto.ProjectTenderNumber,
                    optionsViewModel.ReportOptionsModel,
                    "{0}"
                )
            };
        }

        /// <summary>
        /// Skips group resources and any resource with no usage or an empty carbon lookup. Usage is
        /// passed to MergeDecimalLookups together with each lookup. The result is keyed by the
        /// carbon factor id.
        /// </summary>
        private static IReadOnlyDictionary<Guid, decimal> GetCarbonFactorUsage(ResourceForReportDto[] selectedResources) {
            Dictionary<Guid, decimal> carbonFactorTotals = new();
            foreach (var resource in selectedResources) {
                if (resource.IsGroupResource) {
                    continue;
                }
                if (resource.UseInProject != null && resource.CarbonFactorUsage != null && resource.CarbonFactorUsage.Count != 0) {
                    carbonFactorTotals.MergeDecimalLookups(resource.CarbonFactorUsage, resource.UseInProject ?? 0);
                }
            }
            return carbonFactorTotals;
        }

        /// <summary>
        /// Unlike GetUnitsTotals, this includes group resources and resources with no usage, and
        /// passes no usage value to the merge.
        /// </summary>
        private static IReadOnlyDictionary<string, decimal> GetUnitsRates(ResourceForReportDto[] selectedResources) {
            Dictionary<string, decimal> unitRates = new();
            foreach (var resource in selectedResources) {
                unitRates.MergeDecimalLookups(resource.UnitQuantities);
            }
            return unitRates;
        }

        /// <summary>
        /// Only non-group resources with a usage value take part, and their usage is passed along
        /// with each resource's unit quantities.
        /// </summary>
        private static IReadOnlyDictionary<string, decimal> GetUnitsTotals(ResourceForReportDto[] selectedResources) {
            Dictionary<string, decimal> unitTotals = new();
            foreach (var resource in selectedResources) {
                if (resource.IsGroupResource) {
                    continue;
                }
                if (resource.UseInProject != null) {
                    unitTotals.MergeDecimalLookups(resource.UnitQuantities, resource.UseInProject ?? 0);
                }
            }
            return unitTotals;
        }

        /// <summary>
        /// Filtering to apply user's configured filters
        /// </summary>
        private bool FilterProjectFilterResources(ResourceForReportDto resourceDto, ISet<Guid> selectedResourceIds) {
            var isSelected = selectedResourceIds.Contains(resourceDto.ResourceId);

            if (_reportOptionsVm.ReportOptionsModel.ShowOnlyResourcesWithUsage) {
                return isSelected && resourceDto.UseInProject.IsNotNullOrZero();
            }

            return isSelected;
        }

        /// <summary>
        /// Drops resources whose ResourceType is Group and materialises the rest, so totals are
        /// summed from a fixed array.
        /// </summary>
        private IReadOnlyCollection<ResourceForReportDto> GetBaseResource(
            IEnumerable<ResourceForReportDto> resources
        ) {
            return resources.Where(
                r => r.ResourceType != ResourceType.Group
            ).ToArray();
        }

        /// <summary>
        /// Whitespace-only names count as blank.
        /// </summary>
        private string GetSupplier(string supplier, string noSupplierName = UnassignedSupplierValue) =>
            string.IsNullOrWhiteSpace(supplier) ? noSupplierName : supplier;

        /// <summary>
        /// Always returns a single section holding every selected resource in sort order. Its
        /// totals leave out group resources, and no supplier lookup is passed, so the grouping
        /// option does not change them.
        /// </summary>
        private ResourcesReportModel[] CreateResourcesReport(
            IReadOnlyCollection<ResourceForReportDto> selectedResources
        ) {
            var rt = new ResourcesReportModel[] {
                new() {
                    Resources = SortResourceModels(selectedResources)
                        .Select(CreateResourceReportModel)
                        .ToArray(),
                    Totals = CreateTotalsReportModel(GetBaseResource(selectedResources))
                }
            };

            return rt;
        }

        /// <summary>
        /// Produces one entry per ResourceType value in the order Enum.GetValues returns, even for
        /// types with no selected resources. Those entries have an empty list and zero totals.
        /// </summary>
        private ResourceTypeReportModel[] CreateTypeReport(IEnumerable<ResourceForReportDto> selectedResources) =>
            Enum.GetValues(typeof(ResourceType))
            .Cast<ResourceType>()
            .ToList()
            .Select(rt =>
                CreateResourceTypeModel(
                    rt,
                    selectedResources.Where(r => r.ResourceType == rt).ToArray()
                )
            )
            .ToArray();

        private ResourceTypeReportModel CreateResourceTypeModel(
            ResourceType type,
            IReadOnlyCollection<ResourceForReportDto> resources
        ) {
            // Other is shown with OtherResourceTypeTitle only when that title is not the default;
            // otherwise the enum name is used. Per-resource rows in CreateResourceReportModel use
            // the title for Other unconditionally.
            var useDefaultOtherResourceTypeTitle =
                type == ResourceType.Other && !ClientConstants.PropertyDisplayTitles.IsDefaultOtherResourceTypeTitle;

            return new ResourceTypeReportModel {
                Type = useDefaultOtherResourceTypeTitle
                    ? ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle
                    : type.ToString(),
                Resources = new[] {
                    CreateResourcesReportModel(resources)
                }
            };
        }

        /// <summary>
        /// Totals here are summed over every resource passed, group resources included, unlike the
        /// top-level totals built from GetBaseResource.
        /// </summary>
        private ResourcesReportModel CreateResourcesReportModel(
            IReadOnlyCollection<ResourceForReportDto> resources
        ) {
            return new ResourcesReportModel {
                Resources = SortResourceModels(resources)
                    .Select(CreateResourceReportModel)
                    .ToArray(),
                Totals = CreateTotalsReportModel(resources)
            };
        }

        /// <summary>
        /// A null category gives an empty path, and StartsWith on that returns false, so empty is
        /// returned unchanged.
        /// </summary>
        private string CreateCategoryPath(ProjectResourcesReportResourceCategoriesDto category) {
            var categoryPath = category != null ? category.CategoryPath : string.Empty;

            // The path is rewritten only when a custom title for Other is in use and the path
            // begins with the enum name Other.
            if (ClientConstants.PropertyDisplayTitles.IsDefaultOtherResourceTypeTitle ||
                !categoryPath.StartsWith(ResourceType.Other.ToString())
            ) {
                return categoryPath;
            }

            var resourceTypeRoot = ResourceType.Other.ToString();
            // StartsWith has already matched, so the index is 0 and subPath is whatever follows
            // the prefix. For example, "Other/Fixings" with the title "Misc" becomes
            // "Misc/Fixings".
            var pathStartIdx = categoryPath.IndexOf(resourceTypeRoot);
            var subPath = categoryPath.Substring(pathStartIdx + resourceTypeRoot.Length);
            categoryPath = $"{ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle}{subPath}";

            return categoryPath;
        }

        /// <summary>
        /// The category is matched on FolderId and the first match wins. A resource with no
        /// matching folder gets an empty category path.
        /// </summary>
        private ResourceReportModel CreateResourceReportModel(ResourceForReportDto resourceDto) {
            var category = _dto.ProjectResourceCategories.FirstOrDefault(c => c.FolderId == resourceDto.FolderId);
            var resourceCategoryPath = CreateCategoryPath(category);

            // Missing numeric values become 0, except BaseRate, which is null for group resources
            // so the report can leave it blank.
            return new ResourceReportModel {
                ResourceName = resourceDto.ResourceName,
                Description = resourceDto.Description,
                ResourceType = resourceDto.ResourceType == ResourceType.Other
                    ? ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle
                    : resourceDto.ResourceType.ToString(),
                ResourceCategoryPath = resourceCategoryPath,
                UseInProject = resourceDto.UseInProject ?? 0,
                Unit = resourceDto.Unit,
                BaseRate =
                    resourceDto.ResourceType == ResourceType.Group
                    ? null
                    : resourceDto.BaseRate ?? 0,
                CalculatedRate = resourceDto.CalculatedRate ?? 0,
                ValueInProject = resourceDto.ValueInProject ?? 0,
                ProjectPercentage = resourceDto.ProjectPercentage ?? 0,
                State = resourceDto.State.ToString(),
                UserDefinedColumnValues = CreateUserDefinedColumnDictionary(resourceDto, _dto.UserDefinedColumns),
                UnitQuantities = resourceDto.UnitQuantities,
                CarbonFactorUsage = resourceDto.CarbonFactorUsage,
            };
        }

        /// <summary>
        /// Turns a resource's user-defined values, keyed by column id, into values keyed by column
        /// display name.
        /// </summary>
        private Dictionary<string, string> CreateUserDefinedColumnDictionary(
            ResourceForReportDto resourceDto,
            Dictionary<Guid, string> udcNamesById
        ) {
            Dictionary<string, string> udcWithDisplayNames = new();
            // A null resource, no values, or no known column names gives an empty dictionary
            // rather than null.
            if (resourceDto == null ||
                resourceDto.UserDefinedColumns.IsNullOrEmpty() ||
                udcNamesById.IsNullOrEmpty()
            ) {
                return udcWithDisplayNames;
            }

            // Values whose column id has no display name are skipped. If two ids share one display
            // name, Dictionary.Add throws ArgumentException.
            foreach (KeyValuePair<Guid, string> kvp in resourceDto.UserDefinedColumns.Where(kvp => udcNamesById.ContainsKey(kvp.Key))) {
                udcWithDisplayNames.Add(udcNamesById[ kvp.Key ], kvp.Value);
            }
            return udcWithDisplayNames;
        }

        /// <summary>
        /// Emits one entry per project category, including empty ones. Membership is matched on
        /// resource name rather than FolderId, so a resource can appear under several categories.
        /// </summary>
        private ResourceCategoryReportModel[] CreateCategoriesReport(
            IEnumerable<ResourceForReportDto> selectedResources
        ) {
            return _dto.ProjectResourceCategories
                .Select(category => {
                    var resourceCategoryReportModel = CreateResourceCatergoryReportModel(
                        category,
                        selectedResources.Where(
                            sr => category.ResourceNames.Contains(sr.ResourceName)
                        ).ToArray()
                    );
                    return resourceCategoryReportModel;
                })
                .ToArray();
        }

        /// <summary>
        /// Sections are ordered by supplier string with the default string comparer, so the
        /// unassigned label sorts among the real supplier names.
        /// </summary>
        private ResourceSupplierReportModel[] CreateSuppliersReport(
            Dictionary<string, ResourceForReportDto[]> suppliers
        ) {
            return suppliers
                .Select(supplier =>
                    CreateResourceSupplierReportModel(
                        supplier.Key,
                        supplier.Value
                    )
                )
                .OrderBy(report => report.Supplier)
                .ToArray();
        }

        /// <summary>
        /// Returns a one-element array. When grouping by supplier and a lookup is supplied, the
        /// totals are recomputed from the non-group resources left in the supplier groups. This
        /// makes them match the supplier sections shown after any unassigned group was removed.
        /// Otherwise baseResources is used exactly as passed.
        /// </summary>
        private ProjectResourcesTotalsModel[] CreateTotalsReportModel(
            IReadOnlyCollection<ResourceForReportDto> baseResources,
            IDictionary<string, ResourceForReportDto[]> supplierResourceLookup = null
        ) {
            IReadOnlyCollection<ResourceForReportDto> baseResourcesForTotalsCalc = baseResources;

            if (_reportOptionsVm.ReportOptionsModel.GroupBy == ResourceReportGrouping.Supplier &&
                supplierResourceLookup != null
            ) {
                baseResourcesForTotalsCalc = GetBaseResource(
                    supplierResourceLookup.SelectMany(i => i.Value)
                );
            }

            return new[] {
                new ProjectResourcesTotalsModel {
                    // Null usage and value count as 0 in the sums.
                    TotalUseInProject = baseResourcesForTotalsCalc.Sum(r => r.UseInProject ?? 0),
                    TotalValueInProject = baseResourcesForTotalsCalc.Sum(r => r.ValueInProject ?? 0),
                    TotalProjectPercentage = GetTotalProjectPercentage(baseResourcesForTotalsCalc)
                }
            };
        }

        /// <summary>
        /// Wraps the supplier's resources in a single sorted section with its own totals.
        /// </summary>
        private ResourceSupplierReportModel CreateResourceSupplierReportModel(
            string supplier,
            IReadOnlyCollection<ResourceForReportDto> resources
        ) {
            return new ResourceSupplierReportModel {
                Supplier = supplier,
                Resources = new[] {
                    CreateResourcesReportModel(resources)
                }
            };
        }

        /// <summary>
        /// The displayed category path goes through CreateCategoryPath, so custom Other titles also
        /// apply to category headings.
        /// </summary>
        private ResourceCategoryReportModel CreateResourceCatergoryReportModel(
            ProjectResourcesReportResourceCategoriesDto category,
            IReadOnlyCollection<ResourceForReportDto> resources
        ) {
            return new ResourceCategoryReportModel {
                CategoryPath = CreateCategoryPath(category),
                Resources = new[] {
                    CreateResourcesReportModel(resources)
                }
            };
        }

        /// <summary>
        /// Sorts by the property named in SortBy, read by reflection, and falls back to
        /// ResourceName when SortBy is null. Values are compared as objects with the default
        /// comparer. The ordering is deferred until the caller enumerates it, and OrderBy keeps
        /// ties in input order.
        /// </summary>
        private IEnumerable<ResourceForReportDto> SortResourceModels(
            IReadOnlyCollection<ResourceForReportDto> resources
        ) {
            var sortBy = _reportOptionsVm.ReportOptionsModel.SortBy ?? nameof(ResourceForReportDto.ResourceName);
            var prop = typeof(ResourceForReportDto).GetProperty(sortBy);
            return _reportOptionsVm.ReportOptionsModel.SortDescending
                ? resources.OrderByDescending(p => prop.GetValue(p, null))
                : resources.OrderBy(p => prop.GetValue(p, null));
        }

        /// <summary>
        /// Yields a fraction, not a percentage. For example, values of 100 and 150 against a
        /// project total of 1000 give 0.25.
        /// </summary>
        private decimal GetTotalProjectPercentage(IReadOnlyCollection<ResourceForReportDto> resources) {
            decimal totalProjectPercentage = 0;
            // A zero project total gives 0 and avoids a DivideByZeroException.
            if (!_dto.ProjectTotal.IsZero()) {
                totalProjectPercentage = resources.Sum(r => r.ValueInProject ?? 0) / _dto.ProjectTotal;
            }

            return totalProjectPercentage;
        }
    }
}
