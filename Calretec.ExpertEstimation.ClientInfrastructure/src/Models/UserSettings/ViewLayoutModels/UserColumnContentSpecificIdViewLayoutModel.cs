/*
 * Keeps, for one Id, a grid layout, an optional font size and a list of chosen unit columns.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class UserColumnContentSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel, IHaveGridViewLayoutModel, IHaveUnitColumnsLayoutModel
    {
        public UserColumnContentSpecificIdViewLayoutModel()
        {
            // Creating the list here means a new instance starts with an empty UnitSelection
            // instead of null.
            UnitSelection = new List<string>();
        }

        public Guid ViewId { get; set; }

        public string VersionNumber { get; set; }

        public Guid Id { get; set; }

        public string GridLayout { get; set; }

        public double? GridFontSize { get; set; }

        public List<string> UnitSelection { get; set; }
    }
}
