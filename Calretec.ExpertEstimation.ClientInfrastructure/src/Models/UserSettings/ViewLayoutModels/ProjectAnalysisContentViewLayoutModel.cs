/*
 * Keeps project analysis content layouts per id. The outer model owns a LayoutStore of id-specific
 * layouts. Each per-id model holds a grid layout, an optional font size, unit and factor column
 * selections, and cell colour configurations.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project;
using PropertyChanged;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class ProjectAnalysisContentSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel, IHaveGridViewLayoutModel, IHaveUnitColumnsLayoutModel, IHaveFactorColumnsLayoutModel
    {
        public ProjectAnalysisContentSpecificIdViewLayoutModel()
        {
            // Unit selections and cell colour configurations start as empty lists, so they can be
            // enumerated or appended to at once.
            this.UnitSelection = new List<String>();
            this.CellColourConfigurations = new List<ProjectAnalysisItemCellColourConfigurationModel>();
        }
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public Guid Id { get; set; }
        public String GridLayout { get; set; }
        public double? GridFontSize { get; set; }
        public List<String> UnitSelection { get; set; }

        public List<ProjectAnalysisItemCellColourConfigurationModel> CellColourConfigurations { get; set; }

        /// <summary>
        /// Not initialised in the constructor, so it is null on a new instance until it is
        /// assigned.
        /// </summary>
        public List<String> FactorSelection { get; set; }
    }

    public class ProjectAnalysisContentViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public ProjectAnalysisContentViewLayoutModel()
        {
            // Created here so a new model never exposes a null store.
            this.IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }
}
