/*
 * Holds the ribbon items and categories produced by a build. Both collections start empty and have
 * no setter, so callers add to them rather than replace them.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services
{
    public class RibbonBuilderResult : IRibbonBuilderResult
    {
        public RibbonBuilderResult()
        {
            RibbonItems = new List<RibbonModels.RibbonItem>();
            Categories = new List<RibbonModels.Category>();
        }

        public ICollection<RibbonModels.RibbonItem> RibbonItems { get; }
        public ICollection<RibbonModels.Category> Categories { get; }
    }
}
