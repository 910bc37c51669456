/*
 * Wraps a quoter summary DTO as a bindable list item with a selection flag. Each property setter
 * stores a new value only when it differs from the old one, then raises a change notification. The
 * two name setters also notify DisplayName, which joins the comparison name and the quoter name.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;

using System;

using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonQuoterDetails
{
    /// <summary>
    /// Информация о Калькуляторе для отображения.
    /// Модель представления используемая при отображении списка калькуляторов для выбора в заказ
    /// </summary>
    public sealed class QuoterViewModel : PropertyChangedBaseEx
    {
        #region Поля

        private Guid _id;
        private Guid _comparisonId;
        private string _comparisonName;
        private string _quoterName;

        /// <summary>
        /// The selection state comes from the constructor argument, not from the DTO.
        /// </summary>
        private bool _isSelected;
        #endregion Поля

        #region Конструкторы

        /// <summary>
        /// Leaves both Guids empty and both names null until the properties are set.
        /// </summary>
        public QuoterViewModel() { }

        /// <summary>
        /// Copies the DTO values through the property setters, so each one goes through the
        /// equality check and notification path; a null dto throws when QuoterId is read.
        /// </summary>
        public QuoterViewModel(QuoterSummaryDto dto, bool isSelected)
        {
            Id = dto.QuoterId;
            ComparisonId = dto.QuotationComparisonId;
            ComparisonName = dto.QuotationComparisonName;
            QuoterName = dto.QuoterName;
            IsSelected = isSelected;
        }

        #endregion Конструкторы

        #region  Свойства

        public Guid Id
        {
            get { return _id; }
            set
            {
                // The check skips the notification when the value is unchanged.
                if (Equals(_id, value))
                    return;

                _id = value;
                NotifyOfPropertyChange(nameof(Id));
            }
        }

        public Guid ComparisonId
        {
            get { return _comparisonId; }
            set
            {
                if (Equals(_comparisonId, value))
                    return;

                _comparisonId = value;
                NotifyOfPropertyChange(nameof(ComparisonId));
            }
        }
        public string ComparisonName
        {
            get { return _comparisonName; }
            set
            {
                // The comparison is ordinal, so a value that differs only in letter case still
                // counts as a change.
                if (string.Equals(_comparisonName, value, StringComparison.Ordinal))
                    return;

                _comparisonName = value;
                // DisplayName is computed and has no setter of its own, so its notification is
                // raised here and in the QuoterName setter.
                NotifyOfPropertyChange(nameof(DisplayName));
                NotifyOfPropertyChange(nameof(ComparisonName));
            }
        }

        public string QuoterName
        {
            get { return _quoterName; }
            set
            {
                if (string.Equals(_quoterName, value, StringComparison.Ordinal))
                    return;

                _quoterName = value;
                NotifyOfPropertyChange(nameof(DisplayName));
                NotifyOfPropertyChange(nameof(QuoterName));
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (Equals(_isSelected, value))
                    return;

                _isSelected = value;
                NotifyOfPropertyChange(nameof(IsSelected));
            }
        }
        #endregion 

        #region Явная реализация свойств



        /// <summary>
        /// With ComparisonName "A" and QuoterName "B" this gives "A - B"; a null part is formatted
        /// as empty, giving " - B".
        /// </summary>
        public string DisplayName => $"{ComparisonName} - {QuoterName}";
        #endregion Явная реализация свойств
    }
}
