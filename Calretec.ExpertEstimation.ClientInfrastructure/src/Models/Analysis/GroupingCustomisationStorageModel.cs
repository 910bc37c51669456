/*
 * Converts grouping customisations between the in-memory model and a storable form. FromModel
 * swaps the code set and user-defined column Guids for their names, and ToModel looks the names
 * back up to get Guids, so in each direction the caller must pass dictionaries built from the same
 * set of code sets and columns. Heading models are saved as a flag and rebuilt as the direct-cost
 * or overhead-cost heading type, chosen from the schedule type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis
{
    public sealed class GroupingCustomisationStorageModel
    {
        public static GroupingCustomisationStorageModel FromModel(
            GroupingCustomisationModel model,
            IDictionary<Guid, string> codeSetNamesById,
            IDictionary<Guid, string> scheduleUserColumnNamesById)
        {
            var result = new GroupingCustomisationStorageModel
            {
                Id = model.Id,
                ScheduleCustomisationType = model.ScheduleCustomisationType,
                ParentId = model.ParentId,
                CustomisedGrouping = model.CustomisedGrouping,
                TypeValue = model.TypeValue,
                ScheduleUserDefineColumnName = GetNameFromId(model.UserDefineColumnId, scheduleUserColumnNamesById),
                CodeSetName = GetNameFromId(model.CodeSetId, codeSetNamesById),
                LimitDisplayedItemsCount = model.LimitDisplayedItemsCount,
                LimitDisplayedCategoryLevelsCount = model.LimitDisplayedCategoryLevelsCount,
                PrimaryColour = model.PrimaryColour,
                SecondaryColour = model.SecondaryColour
            };

            // Only this flag records the subtype. Heading-specific data is not stored, and it
            // comes back from the heading constructor in ToModel.
            if (model is HeadingModel)
                result.IsHeadingModel = true;

            return result;
        }

        public static GroupingCustomisationModel ToModel(
            GroupingCustomisationStorageModel model,
            IDictionary<string, Guid> codeSetIdbyName,
            IDictionary<string, Guid> scheduleUserColumnIdByName)
        {
            GroupingCustomisationModel result;

            // Any schedule type other than DirectCostSchedule rebuilds an overhead heading.
            if (model.IsHeadingModel)
            {
                if (model.ScheduleCustomisationType == CostScheduleType.DirectCostSchedule)
                    result = new DirectCostHeadingModel();
                else
                    result = new OverheadCostHeadingModel();
            }
            else
            {
                result = new GroupingCustomisationModel();
            }

            // These assignments run after the heading constructor, so the stored Id and ParentId
            // replace the defaults it set, such as Id 0 and ParentId -1 for a direct-cost heading.
            result.Id = model.Id;
            result.ParentId = model.ParentId;
            result.ScheduleCustomisationType = model.ScheduleCustomisationType;
            result.CustomisedGrouping = model.CustomisedGrouping;
            result.TypeValue = model.TypeValue;
            // A blank name, or one not found in the dictionary, gives a null id rather than an
            // error.
            result.UserDefineColumnId = GetIdFromName(model.ScheduleUserDefineColumnName, scheduleUserColumnIdByName);
            result.CodeSetId = GetIdFromName(model.CodeSetName, codeSetIdbyName);
            result.LimitDisplayedItemsCount = model.LimitDisplayedItemsCount;
            result.LimitDisplayedCategoryLevelsCount = model.LimitDisplayedCategoryLevelsCount;
            result.PrimaryColour = model.PrimaryColour;
            result.SecondaryColour = model.SecondaryColour;
            return result;
        }

        /// <summary>
        /// Returns an empty string, never null, when the id is null or unknown. For example, a
        /// CodeSetId with no entry in codeSetNamesById stores CodeSetName as empty.
        /// </summary>
        private static string GetNameFromId(Guid? id, IDictionary<Guid, string> namesById)
        {
            if (!id.HasValue)
                return string.Empty;

            if (!namesById.TryGetValue(id.Value, out var name))
                return string.Empty;

            return name;
        }


        /// <summary>
        /// Returns null when IsNullOrWhiteSpace reports the name as blank or when no entry matches
        /// it, so an empty stored name round-trips to a null id.
        /// </summary>
        private static Guid? GetIdFromName(string name, IDictionary<string, Guid> idsByName)
        {
            if (name.IsNullOrWhiteSpace())
                return null;

            if (!idsByName.TryGetValue(name, out var id))
                return null;

            return id;
        }

        public int Id { get;  set;  }

        public CostScheduleType ScheduleCustomisationType { get; set; }

        public int ParentId { get;  set;  }

        public bool IsHeadingModel { get;  set;  }

        public CustomisedGroupingEnum CustomisedGrouping { get;  set;  }

        public Guid? TypeValue { get; set;  }

        public string ScheduleUserDefineColumnName { get;  set;  } = string.Empty;

        public string CodeSetName { get;  set;  } = string.Empty;

        public int? LimitDisplayedItemsCount { get; set; }

        public int? LimitDisplayedCategoryLevelsCount { get; set; }

        public Color? PrimaryColour { get;  set;  }

        public Color? SecondaryColour { get; set;  }
    }
}
