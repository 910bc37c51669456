using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail
{
    /// <summary>
    /// One matrix item as a row of the matrix detail grid: its name, its place in the matrix
    /// (vertical, horizontal), its cost estimate template, its attribute values (by attribute id)
    /// and its quantity, rate and total as the server calculated them.
    /// </summary>
    public class MatrixItemViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        public MatrixItemViewModel(MatrixItemDataModel model)
        {
            Model = model;
        }

        public MatrixItemDataModel Model { get; }

        public Guid Id => Model.Id;

        public string MatrixItemName => Model.MatrixItemName;

        public int Vertical => Model.Vertical;

        public int Horizontal => Model.Horizontal;

        public Guid MatrixCostEstimateTemplateId => Model.MatrixCostEstimateTemplateId;

        public IDictionary<Guid, MatrixItemAttributeDataModel> Attributes => Model.ItemAttributes;

        public decimal Quantity => Model.Quantity;

        public decimal? EstimatedRate => Model.EstimatedRate;

        public decimal? EstimatedTotal => Model.Quantity * Model.EstimatedRate;
    }
}
