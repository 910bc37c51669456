/*
 * Holds the display settings for a report: which zero-value fields to replace, page-break use,
 * tender number visibility, title and number. Each settable property compares the new value with
 * its field and returns early if they match. Otherwise it stores the value and raises a change
 * notification through the base class's NotifyOfPropertyChange. Members marked XmlIgnore are left
 * out of XML serialization, while the public read/write options are included. Derived option
 * models adjust behaviour by setting ShowZeroValueReplacementOptions in their constructors or by
 * overriding ShowUserDefinedPageBreaksOption.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Properties;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels
{
    public class ReportDisplayOptionsModel : ValidatedModelBase, IUserPreferenceStoreType, ImXmlSerializable
    {
        private bool _showZeroValueReplacementOptions;
        private bool _replaceZeroValueQuantity;
        private bool _replaceZeroValueRate;
        private bool _replaceZeroValueTotal;
        private bool _replaceZeroValuePercentage;
        private bool _useUserDefinedPageBreaks;
        private bool _showTenderNumber;
        private string _reportTitle;
        private string _reportNumber;

        /// <summary>
        /// Defaults to true. Because the base constructor runs before a derived constructor body, a
        /// subclass can assign false afterwards and its value is the one kept.
        /// </summary>
        public ReportDisplayOptionsModel()
        {
            ShowZeroValueReplacementOptions = true;
        }

        /// <summary>
        /// Always false here; a derived model can override it to report true.
        /// </summary>
        [XmlIgnore]
        public virtual bool ShowUserDefinedPageBreaksOption
        {
            get { return false; }
        }

        [XmlIgnore]
        public bool ShowZeroValueReplacementOptions
        {
            get { return _showZeroValueReplacementOptions; }
            protected set
            {
                // The early return means assigning the current value raises no notification, so no
                // change event fires for an unchanged value.
                if (Equals(_showZeroValueReplacementOptions, value)) return;
                _showZeroValueReplacementOptions = value;
                NotifyOfPropertyChange(() => ShowZeroValueReplacementOptions);
            }
        }

        /// <summary>
        /// The text comes from the module's resources and is kept out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public string IncludePageBreaksText
        {
            get { return Resources.IncludePageBreaks; }
        }

        public bool ReplaceZeroValueQuantity
        {
            get { return _replaceZeroValueQuantity; }
            set
            {
                if (Equals(_replaceZeroValueQuantity, value)) return;
                _replaceZeroValueQuantity = value;
                NotifyOfPropertyChange(() => ReplaceZeroValueQuantity);
            }
        }

        public bool ReplaceZeroValueRate
        {
            get { return _replaceZeroValueRate; }
            set
            {
                if (Equals(_replaceZeroValueRate, value)) return;
                _replaceZeroValueRate = value;
                NotifyOfPropertyChange(() => ReplaceZeroValueRate);
            }
        }

        public bool ReplaceZeroValueTotal
        {
            get { return _replaceZeroValueTotal; }
            set
            {
                if (Equals(_replaceZeroValueTotal, value)) return;
                _replaceZeroValueTotal = value;
                NotifyOfPropertyChange(() => ReplaceZeroValueTotal);
            }
        }

        public bool ReplaceZeroValuePercentage
        {
            get { return _replaceZeroValuePercentage; }
            set
            {
                if (Equals(_replaceZeroValuePercentage, value)) return;
                _replaceZeroValuePercentage = value;
                NotifyOfPropertyChange(() => ReplaceZeroValuePercentage);
            }
        }

        public bool UseUserDefinedPageBreaks
        {
            get { return _useUserDefinedPageBreaks; }
            set
            {
                if (Equals(_useUserDefinedPageBreaks, value)) return;
                _useUserDefinedPageBreaks = value;
                NotifyOfPropertyChange(() => UseUserDefinedPageBreaks);
            }
        }

        public bool ShowTenderNumber
        {
            get { return _showTenderNumber; }
            set
            {
                if (Equals(_showTenderNumber, value)) return;
                _showTenderNumber = value;
                NotifyOfPropertyChange(() => ShowTenderNumber);
            }
        }

        /// <summary>
        /// Validation requires a title of at most 100 characters. A blank title fails with the
        /// resource message named ReportTitleCannotBeBlankError.
        /// </summary>
        [MaxLength(100)]
        [Required(ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = "ReportTitleCannotBeBlankError")]
        public string ReportTitle
        {
            get { return _reportTitle; }
            set
            {
                // The ordinal comparison is case-sensitive, so changing "Report" to "report"
                // counts as a change and notifies. Two null values compare equal, so null to null
                // does not notify.
                if (string.Equals(_reportTitle, value, StringComparison.Ordinal)) return;
                _reportTitle = value;
                NotifyOfPropertyChange(() => ReportTitle);
            }
        }

        /// <summary>
        /// Unlike ReportTitle, this value is optional; only its length is capped at 100.
        /// </summary>
        [MaxLength(100)]
        public string ReportNumber
        {
            get { return _reportNumber; }
            set
            {
                if (string.Equals(_reportNumber, value, StringComparison.Ordinal)) return;
                _reportNumber = value;
                NotifyOfPropertyChange(() => ReportNumber);
            }
        }
    }
}
