/*
 * Holds takeoff data: a takeoff set DTO with its lines and a summary flag, and a structure record
 * with naming fields, an action and the id of the takeoff set it belongs to.
 */
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.TakeOff;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ImportExport.Agtek
{
    public class ExtendedTakeOffSet
    {
        public TakeOffSetDto TakeOffSet { get; set; }

        public bool IsSummary { get; set; }

        /// <summary>
        /// Starts as an empty array, so the collection is not null unless null is assigned.
        /// </summary>
        public IReadOnlyCollection<TakeOffLineDto> Lines { get; set; } = Array.Empty<TakeOffLineDto>();
    }

    public class StructureWithDefines
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string ReferenceName { get; set; }

        public string Action { get; set; }

        public Guid TakeOffSetId { get; set; }

        public bool IsSummary { get; set; }

        /// <summary>
        /// Each instance gets its own list, so lines can be added without a null check.
        /// </summary>
        public List<TakeOffLineDto> Lines { get; set; } = new List<TakeOffLineDto>();
    }
}
