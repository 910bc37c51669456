/*
 * Keeps a grid layout plus chosen unit and factor columns as string lists.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class SpreadResultsViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel, IHaveUnitColumnsLayoutModel, IHaveFactorColumnsLayoutModel
    {
        public SpreadResultsViewLayoutModel()
        {
            // Only UnitSelection is created here; FactorSelection has no initializer and stays
            // null on a new instance until assigned.
            UnitSelection = new List<string>();
        }

        public Guid ViewId { get; set; }

        public string VersionNumber { get; set; }

        public string GridLayout { get; set; }

        public double? GridFontSize { get; set; }

        public List<string> UnitSelection { get; set; }

        public List<string> FactorSelection { get; set; }
    }
}
