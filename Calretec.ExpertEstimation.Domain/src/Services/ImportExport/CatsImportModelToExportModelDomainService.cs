using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel;
using Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel.Parsers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class CatsImportModelToExportModelDomainService : DomainService, ICatsImportModelToExportModelDomainService
    {
        #region Private Methods

        private CatsProjectImportModel DeserializeModel(byte[] modelBytes)
        {
            using (var memoryStream = new MemoryStream(modelBytes))
            {
                var serializer = new XmlSerializer(typeof(CatsProjectImportModel));
                // DTDs are ignored and no resolver is set, so external entities in the uploaded
                // XML are never fetched.
                var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                using (var xmlReader = XmlReader.Create(memoryStream, readerSettings))
                {
                    return (CatsProjectImportModel)serializer.Deserialize(xmlReader);
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates <see cref="ProjectExportModel"/> with the given parameters
        /// </summary>
        /// <param name="catsDcDataImportModel"></param>
        /// <param name="catsOhDataImportModel"></param>
        public ProjectExportModel ToExportModel(byte[] catsDcDataImportModel, byte[] catsOhDataImportModel)
        {
            // Deserialize Cats Import Model from given bytes of Dc and Oh contents
            var directScheduleModel = this.DeserializeModel(catsDcDataImportModel);
            var overheadScheduleModel = this.DeserializeModel(catsOhDataImportModel);

            // Create Resource Schedule Export Model with data from both Dc and Oh schedule
            var resourceSchedule = this.CreateResourceScheduleExportModel(directScheduleModel, overheadScheduleModel);

            // Create Dc and Oh cost schedule export model with created resource schedule
            var directCostSchedule = this.CreateCostScheduleExportModel(directScheduleModel, resourceSchedule.Resources);
            // Both schedules resolve estimate lines against the merged resource list, so overhead
            // items can reference resources defined only in the direct file and vice versa.
            var overheadCostSchedule = this.CreateCostScheduleExportModel(overheadScheduleModel, resourceSchedule.Resources);

            // Create project currency export model with the project information part of Dc import model
            var projectCurrencySettings = this.CreateCurrencySettingsExportModel(directScheduleModel.ProjectInformation);

            // Parse export date from Dc import model
            DateTimeOffset.TryParse(directScheduleModel.ProjectInformation.CreationInformation.CreationDateTimeOffset, out var exportDate);

            return new ProjectExportModel
            {
                Name = directScheduleModel.ProjectInformation.ProjectName,
                Created = exportDate,
                ProjectCurrencySettings = projectCurrencySettings,
                ResourceSchedule = resourceSchedule,
                DirectCostSchedule = directCostSchedule,
                OverheadCostSchedule = overheadCostSchedule
            };
        }

        private ProjectCurrencySettingsExportModel CreateCurrencySettingsExportModel(CatsProjectInformationImportModel projectInformation)
        {
            return new ProjectCurrencySettingsExportModel
            {
                ProjectBaseCurrency = projectInformation.ProjectCurrency,
                ProjectCurrencies = CreateCurrencyExportModels(projectInformation.Currencies, projectInformation.ProjectCurrency)
            };
        }

        private IList<ProjectCurrencyExportModel> CreateCurrencyExportModels(IEnumerable<CatsProjectCurrencyImportModel> currencies, string projectCurrencyCode)
        {
            var result = new List<ProjectCurrencyExportModel>();
            var projectCurrency = new ProjectCurrencyExportModel
            {
                CurrencyCode = projectCurrencyCode,
                BaseCurrencyToCurrency = decimal.One,
                CurrencyToBaseCurrency = decimal.One,
            };
            result.Add(projectCurrency);

            // The project currency is added first with rate 1 and is filtered out here, so it is
            // never listed twice. A rate of zero throws DivideByZeroException. For example, a rate
            // of 4 gives a CurrencyToBaseCurrency of 0.25.
            result.AddRange(currencies.Where(c => c.CurrencyCode != projectCurrencyCode).Select(c => new ProjectCurrencyExportModel
            {
                CurrencyCode = c.CurrencyCode,
                CurrencyToBaseCurrency = decimal.One / c.CurrencyRate,
                BaseCurrencyToCurrency = c.CurrencyRate
            }).ToArray());

            return result;
        }

        private CostScheduleExportModel CreateCostScheduleExportModel(CatsProjectImportModel directScheduleModel, IEnumerable<ResourceExportModel> resources)
        {
            return new CostScheduleExportModel
            {
                Items = directScheduleModel.ScheduleItems.OrderBy(i => i.LineNumber).Select(i => this.CreateCostScheduleItemExportModel(i, resources)).ToArray()
            };
        }

        private CostScheduleItemExportModel CreateCostScheduleItemExportModel(CatsProjectItemImportModel scheduleItem, IEnumerable<ResourceExportModel> resources)
        {
            // Parse the import model item description for cost schedule header, formula and description
            var parserResult = CatsCostScheduleDescriptionParser.ParseDescription(scheduleItem.Description);

            // Create common export model mappings for item export model
            var result = new CostScheduleItemExportModel
            {
                LineNumber = scheduleItem.LineNumber,
                ItemNumber = scheduleItem.ItemNumber,
                ItemState = CostScheduleItemState.Unfinished,
                Description = parserResult.Description,
                Formula = parserResult.Formula,
                Unit = scheduleItem.Unit,
                Quantity = scheduleItem.Quantity,
                ProvisionalSum = scheduleItem.ProvisionalSumValue,
                CostEstimate = this.CreateCostEstimateExportModel(scheduleItem.EstimateLines, resources)
            };

            // Map type specific properties for exported item
            switch (scheduleItem.ItemType)
            {
                // RO marks rate-only items (left out of the totals), T clears the quantity, and E
                // excludes the item from the project. Any other code keeps the parsed defaults.
                case "RO":
                    result.ItemType = CostScheduleItemType.RateOnly;
                    break;
                case "T":
                    result.Quantity = null;
                    break;
                case "E":
                    result.ExcludedFromProject = true;
                    break;
                default:
                    break;
            }

            return result;
        }

        private ResourceScheduleExportModel CreateResourceScheduleExportModel(CatsProjectImportModel directScheduleModel, CatsProjectImportModel overheadScheduleModel)
        {
            // Initialize export model lists
            var resourceFolders = new List<ResourceFolderExportModel>();
            var resources = new List<ResourceExportModel>();

            // Create resource types enumerated from the resource type enum
            var resourceTypes = Enum.GetValues(typeof(ResourceType)).Cast<ResourceType>().Select(rt => new ResourceTypeExportModel
            {
                Name = rt.ToString(),
                IsBuiltIn = true,
                IsGroup = rt == ResourceType.Group
            });

            // Create root resource folders for each resource type
            resourceFolders.AddRange(resourceTypes.Select(rt => new ResourceFolderExportModel
            {
                Id = Guid.NewGuid(),
                Name = rt.Name,
                ParentId = Guid.Empty
            }).ToArray());

            // Start adding resources from direct import model
            this.AddResourceScheduleData(directScheduleModel, resources, resourceFolders);

            // Add resources from overhead import model and create base resources folders if needed
            this.AddResourceScheduleData(overheadScheduleModel, resources, resourceFolders);

            return new ResourceScheduleExportModel
            {
                ResourceTypes = resourceTypes.ToArray(),
                ResourceFolders = resourceFolders.ToArray(),
                Resources = resources.ToArray()
            };
        }

        private void AddResourceScheduleData(CatsProjectImportModel catsScheduleModel, IList<ResourceExportModel> resources, IList<ResourceFolderExportModel> folders)
        {
            // Each file uses its own creation date as RateLastChanged. An unparseable date gives
            // default(DateTimeOffset).
            DateTimeOffset.TryParse(catsScheduleModel.ProjectInformation.CreationInformation.CreationDateTimeOffset, out var exportDate);

            // Create resource folders for base resources if not already exist
            catsScheduleModel.BaseResources.ForEach(r =>
            {
                this.CreateFolderExportModels(r.CategoryName, r.SubCategoryName, r.ResourceType, folders);
            });

            // Create resource folders for group resources if not already exist
            catsScheduleModel.GroupResources.ForEach(r =>
            {
                // Group resources carry no type code, so they always go under the Group root.
                this.CreateFolderExportModels(r.CategoryName, r.SubCategoryName, "G", folders);
            });

            // Create the base resource export models with needed resource folder setup
            this.CreateBaseResourceExportModels(catsScheduleModel.BaseResources, resources, folders, exportDate);

            // Create the group resource export models with needed resource folder setup
            this.CreateGroupResourceExportModels(catsScheduleModel.GroupResources, resources, folders, exportDate, catsScheduleModel.ProjectInformation.ProjectCurrency);
        }

        private void CreateBaseResourceExportModels(IEnumerable<CatsProjectBaseResourceImportModel> baseResources, IList<ResourceExportModel> resources, IEnumerable<ResourceFolderExportModel> resourceFolders, DateTimeOffset exportDate)
        {
            foreach (var resource in baseResources) 
            {
                // Skipped when a resource with the same name already exists, so the direct file
                // wins over the overhead file for shared names. Unknown type codes or Plugged
                // values are also skipped, never mapped to a default.
                if (!resources.Any(r => r.Name == resource.Name) && this._resourceTypeLookup.ContainsKey(resource.ResourceType) && _resourceStateLookup.ContainsKey(resource.Plugged))
                {
                    // Root folders are the ones with an empty ParentId. Their names come from the
                    // ResourceType enum names, which the lookup values convert back to.
                    var typeFolder = resourceFolders.Where(f => f.ParentId == Guid.Empty).First(f => f.Name == this._resourceTypeLookup[resource.ResourceType].ToString());
                    var categories = resourceFolders.Where(f => f.ParentId == typeFolder.Id);
                    // Falls back to the type root when the category is blank or was not created,
                    // so FolderId always points at an existing folder.
                    var category = categories.Any(rf => rf.Name == resource.CategoryName) ? categories.First(f => f.Name == resource.CategoryName) : typeFolder;
                    var subCategory = resourceFolders.FirstOrDefault(f => f.Name == resource.SubCategoryName && f.ParentId == category.Id);
                    var newResourceId = Guid.NewGuid();
                    resources.Add(new ResourceExportModel
                    {
                        Id = newResourceId,
                        Name = resource.Name,
                        Description = resource.Description,
                        BaseRate = resource.BaseRate,
                        AppliedFactor = 1.0M,
                        CurrencyCode = resource.CurrencyCode,
                        Unit = resource.Unit,
                        ResourceTypeName = this._resourceTypeLookup[resource.ResourceType].ToString(),
                        State = this._resourceStateLookup[resource.Plugged],
                        FolderId = subCategory?.Id ?? category.Id,
                        RateLastChanged = exportDate
                    });
                }
            }
        }

        private void CreateGroupResourceExportModels(IEnumerable<CatsProjectGroupResourceImportModel> groupResources, IList<ResourceExportModel> resources, IEnumerable<ResourceFolderExportModel> resourceFolders, DateTimeOffset exportDate, string projectCurrencyCode)
        {
            var sortedResourceGroups = groupResources.OrderByDescending(r => r.Level);
            // Groups are processed from the highest Level down, so a group's estimate lines can
            // resolve to groups already added in this pass. A line whose resource is not yet in
            // the list gets a null ResourceId.
            foreach (var resource in sortedResourceGroups)
            {
                if (!resources.Any(r => r.Name == resource.Name))
                {
                    // Find Group Resource Category Folder
                    var groupFolder = resourceFolders.First(f => f.Name == this._resourceTypeLookup["G"].ToString());
                    // Group categories are looked up only under the Group root. A missing category
                    // leaves the resource in the root itself.
                    var category = resourceFolders.FirstOrDefault(f => f.Name == resource.CategoryName && f.ParentId == groupFolder.Id) ?? groupFolder;

                    // Find Group Resource Sub Category Folder
                    var subCategory = resourceFolders.FirstOrDefault(f => f.Name == resource.SubCategoryName && f.ParentId == category.Id);

                    // Create new group resource id
                    var newResourceId = Guid.NewGuid();

                    resources.Add(new ResourceExportModel
                    {
                        Id = newResourceId,

                        // Add resource name
                        Name = resource.Name,

                        // Add description
                        Description = resource.Description,

                        // Set applied factor as 1 since it is a group resource
                        AppliedFactor = 1.0M,

                        // Resource currency code should be project currency since group resources are not per currency type in import model
                        CurrencyCode = projectCurrencyCode,

                        // Add resource unit
                        Unit = resource.Unit,

                        // Use the group resource type name
                        ResourceTypeName = this._resourceTypeLookup["G"].ToString(),

                        // Mark the export model as group resource explicitly, it is already stated from resource type name
                        IsGroupResource = true,

                        // Set the default state for group resources
                        State = ResourceState.Unfinished,

                        // Use folder assignment that was created in previous step
                        FolderId = subCategory?.Id ?? category.Id,

                        // Set rate change date to export model creation date
                        RateLastChanged = exportDate,

                        // Set cost estimate with estimate lines if exist
                        CostEstimate = this.CreateCostEstimateExportModel(resource.EstimateLines, resources),

                        // Set the quantity used in the estimate formulas
                        BaseQuantity = resource.Quantity
                    });
                }
            }
        }

        private CostEstimateExportModel CreateCostEstimateExportModel(IEnumerable<CatsProjectEstimateLineImportModel> estimateLines, IEnumerable<ResourceExportModel> resources)
        {
            // Line numbers start at 1 and go up in input order. Each call has its own counter.
            int lineCount = 1;

            // Convert to empty array to avoid a possible null reference exception for the Select method below
            if (estimateLines.IsNullOrEmpty())
            {
                estimateLines = new CatsProjectEstimateLineImportModel[0];
            }

            return new CostEstimateExportModel
            {
                // Estimates represent direct cost
                EstimateRepresents = EstimateRepresents.Total,

                // Always use formula to calculate estimates, CATS exports only formula
                Mode = CostEstimateCalculationMode.Quantity,

                // Use Select method to map import model estimate line to export model
                Lines = estimateLines.Select(line =>
                {
                    // Find resource for this estimate line
                    var resource = resources.FirstOrDefault(r => r.Name == line.ResourceName);

                    // Parse estimate line description to retrieve description and formula if exists
                    var parserResult = CatsCostEstimateDescriptionParser.ParseDescription(line.Description);

                    return new CostEstimateLineExportModel
                    {
                        LineNumber = lineCount++,

                        // Set estimate line name to parsed description
                        Name = parserResult.Description,

                        // Set estimate line resource id
                        ResourceId = resource?.Id,

                        // Set estimate line quantity as quantified value in import model
                        Quantity = line.Quantity,

                        // Set estimate line formula as the parsed formula
                        Formula = parserResult.Formula
                    };
                }).ToArray()
            };
        }

        private void CreateFolderExportModels(string categoryName, string subCategoryName, string resourceType, IList<ResourceFolderExportModel> folders)
        {
            Guid parentId;

            // Find base folder id for the resource type, fall back to the overhead folder
            Guid baseFolderId = this._resourceTypeLookup.ContainsKey(resourceType) ?
                folders.First(f => f.Name == this._resourceTypeLookup[resourceType].ToString()).Id :
                folders.First(f => f.Name == this._resourceTypeLookup["O"].ToString()).Id;

            // Try get existing category folder to assign parent, create one if not exist
            if (TryGetFolder(categoryName, baseFolderId, folders, out var existingFolder))
            {
                parentId = existingFolder.Id;
            }
            else if (!string.IsNullOrWhiteSpace(categoryName))
            {
                var newFolder = new ResourceFolderExportModel
                {
                    Id = Guid.NewGuid(),
                    Name = categoryName,
                    ParentId = baseFolderId
                };
                folders.Add(newFolder);
                parentId = newFolder.Id;
            }
            else
            {
                parentId = baseFolderId;
            }

            // Try get existing sub category folder to assign parent, create one if not exist
            if (TryGetFolder(subCategoryName, parentId, folders, out _))
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(subCategoryName)) {
                return;
            }

            var subFolder = new ResourceFolderExportModel
            {
                Id = Guid.NewGuid(),
                Name = subCategoryName,
                ParentId = parentId
            };
            folders.Add(subFolder);
        }

        private static bool TryGetFolder(string categoryName, Guid parentId, IList<ResourceFolderExportModel> folders, out ResourceFolderExportModel existingFolder)
        {
            // Names are compared by calvetro, case-sensitive ordinal equality, and matching is scoped
            // to the parent, so the same name may exist under different parents.
            var existingFolders = folders.Where(f => f.Name == categoryName && f.ParentId == parentId);
            existingFolder = existingFolders.FirstOrDefault();
            return existingFolders.Any();
        }

        #endregion

        #region Fields

        private readonly IDictionary<string, ResourceType> _resourceTypeLookup = new Dictionary<string, ResourceType>
        {
            { "L", ResourceType.Labour },
            { "M", ResourceType.Material },
            { "P", ResourceType.Plant },
            { "S", ResourceType.Subcontract },
            { "O", ResourceType.Other },
            { "G", ResourceType.Group },
        };

        private readonly IDictionary<string, ResourceState> _resourceStateLookup = new Dictionary<string, ResourceState>
        {
            { "Y", ResourceState.Confirmed },
            { "N", ResourceState.Plugged },
            { "C", ResourceState.Finished },
        };

        #endregion
    }
}
