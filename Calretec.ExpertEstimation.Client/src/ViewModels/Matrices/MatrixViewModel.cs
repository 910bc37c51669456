/*
 * Wraps one matrix data model as an editable grid row; each setter writes straight into that model
 * and raises change notification.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Matrices
{
    /// <summary>
    /// One matrix in the matrices grid, over the matrix's data model. Property names match
    /// MatrixFields, so updates find them by field name.
    /// </summary>
    public class MatrixViewModel : ValidatedModelBase, IIdentifiable
    {
        public MatrixViewModel(MatrixDataModel model)
        {
            // A null model is rejected at once, so every property can read Model without a null
            // check.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public MatrixDataModel Model { get; }

        /// <summary>
        /// Read only: the id comes from the model and nothing here changes it.
        /// </summary>
        public Guid Id => Model.Id;

        public string MatrixName
        {
            get => Model.MatrixName;
            // Setters write without comparing first, so assigning the same value still notifies.
            set { Model.MatrixName = value; NotifyOfPropertyChange(); }
        }

        public string Description
        {
            get => Model.Description;
            set { Model.Description = value; NotifyOfPropertyChange(); }
        }

        public string Unit
        {
            get => Model.Unit;
            set { Model.Unit = value; NotifyOfPropertyChange(); }
        }

        public decimal DefaultQuantity
        {
            get => Model.DefaultQuantity;
            set { Model.DefaultQuantity = value; NotifyOfPropertyChange(); }
        }
    }
}
