using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using JetBrains.Annotations;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources
{
    /// <summary>
    /// A specific purpose model that represents a resource's view of a unit per unit.
    /// NOTE: Implements <see cref="IModel"/> specifically
    /// so it can be used as an Extensible Grid Column.
    /// ReSharper disable once ClassNeverInstantiated.Global
    /// </summary>
    public class ResourceUnitPerUnitModel : ValidatedModelBase, IModel
    {
        /// <summary>
        /// Second argument to the column header format, together with the Unit.
        /// </summary>
        private const string UnitPerUnitColumnDescriptor = "Unit Per Unit";

        /// <summary>
        /// Gets or sets the unit per unit id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id
        {
            get { return _id; }
            set
            {
                if (Equals(_id, value))
                    return;
                _id = value;
                NotifyOfPropertyChange(() => Id);
            }
        }

        private Guid _id;
        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public string Unit
        {
            get { return _unit; }
            set
            {
                if (string.Equals(_unit, value))
                    return;
                _unit = value;
                NotifyOfPropertyChange(() => Unit);
            }
        }

        private string _unit;
        /// <summary>
        /// Gets or sets the unit multiplier.
        /// </summary>
        /// <value>The unit multiplier.</value>
        public decimal UnitMultiplier
        {
            get { return _unitMultiplier; }
            set
            {
                if (Equals(_unitMultiplier, value)) return;
                _unitMultiplier = value;
                NotifyOfPropertyChange(() => UnitMultiplier);
            }
        }

        private decimal _unitMultiplier;

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment
        {
            get { return _comment; }
            set
            {
                if (string.Equals(_comment, value))
                    return;
                _comment = value;
                NotifyOfPropertyChange(() => Comment);
            }
        }

        private string _comment;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceUnitPerUnitModel"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="unitMultiplier">The unit multiplier.</param>
        /// <param name="comment">The comment.</param>
        public ResourceUnitPerUnitModel(Guid id, string unit, decimal unitMultiplier, string comment)
        {
            // Sets all fields without raising change notifications while the instance is being
            // built.
            SuppressPropertyChanges(() =>
            {
                Id = id;
                Unit = unit;
                UnitMultiplier = unitMultiplier;
                Comment = comment;
            });
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public ResourceUnitPerUnitModel Clone()
        {
            return new ResourceUnitPerUnitModel(Id, Unit, UnitMultiplier, Comment);
        }



        /// <summary>
        /// Sets the unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        public void SetUnit(string unit)
        {
            if (Unit != unit)
            {
                Unit = unit;
            }
        }

        /// <summary>
        /// Sets the multiplier.
        /// </summary>
        /// <param name="multiplier">The multiplier.</param>
        public void SetMultiplier(decimal multiplier)
        {
            if (UnitMultiplier != multiplier)
            {
                UnitMultiplier = multiplier;
            }
        }
        /// <summary>
        /// Sets the comment.
        /// </summary>
        /// <param name="comment">The comment.</param>
        public void SetComment(string comment)
        {
            if (Comment != comment)
            {
                Comment = comment;
            }
        }



        /// <summary>
        /// Implemented in response to extensible grid Column from the IModel object.
        /// </summary>
        /// <returns>string</returns>
        [UsedImplicitly]
        public string GetColumnName()
        {
            return Properties.Resources.UserColumnHeaderFormatString.FormatWith(Unit, UnitPerUnitColumnDescriptor);
        }
    }
}
