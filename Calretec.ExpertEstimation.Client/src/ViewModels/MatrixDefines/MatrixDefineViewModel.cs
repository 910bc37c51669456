/*
 * Wraps one matrix define data model as a read-only grid row, with each property reading straight
 * through to the model.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDefines
{
    /// <summary>
    /// One define of a matrix as a row of the matrix defines grid.
    /// </summary>
    public class MatrixDefineViewModel : PropertyChangedBaseEx
    {
        public MatrixDefineViewModel(MatrixDefineDataModel model)
        {
            // A null model is rejected here, so every property below can read Model without a
            // check.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public MatrixDefineDataModel Model { get; }

        public Guid MatrixId => Model.MatrixId;

        public string Name => Model.Name;

        public string Description => Model.Description;

        public decimal Value => Model.Value;

        public int SortOrder => Model.SortOrder;
    }
}
