using System;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixAttributes
{
    /// <summary>
    /// One attribute of a matrix (a row of the matrix attributes list, and a column of the matrix
    /// detail grid).
    /// </summary>
    public class MatrixAttributeViewModel : PropertyChangedBaseEx, IIdentifiable, IMatrixAttributeViewModel
    {
        public MatrixAttributeViewModel(MatrixAttributeDataModel model)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public MatrixAttributeDataModel Model { get; }

        public Guid Id => Model.Id;

        public Guid MatrixId => Model.MatrixId;

        public string Name => Model.Name;

        public string Description => Model.Description;

        public MatrixAttributeType AttributeType => Model.AttributeType;

        public int SortOrder => Model.SortOrder;
    }
}
