/*
 * Keeps a grid layout plus three string lists of chosen unit, unit rate and factor columns.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class ResourceExplorerViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel, IHaveUnitColumnsLayoutModel, IHaveUnitRateColumnsLayoutModel, IHaveFactorColumnsLayoutModel
    {
        public Guid ViewId { get; set; }

        public string VersionNumber { get; set; }

        public string GridLayout { get; set; }

        public double? GridFontSize { get; set; }

        /// <summary>
        /// All three lists are created by their initializers, so a new instance starts with empty
        /// lists rather than null, though a setter can still replace them.
        /// </summary>
        public List<string> UnitRateSelection { get; set; } = new List<string>();

        public List<string> UnitSelection { get; set; } = new List<string>();

        public List<string> FactorSelection { get; set; } = new List<string>();
    }
}
