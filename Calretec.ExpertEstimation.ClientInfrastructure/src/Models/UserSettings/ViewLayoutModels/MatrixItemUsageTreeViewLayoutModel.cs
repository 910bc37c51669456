/*
 * Saves the grid layout and the optional font size of the matrix item usage tree view. Its empty
 * constructor leaves every property at its default value.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class MatrixItemUsageTreeViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        #region Constructors (.ctor)

        public MatrixItemUsageTreeViewLayoutModel()
        {
        }

        #endregion
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public String GridLayout { get; set; }
        public double? GridFontSize { get; set; }
    }
}
