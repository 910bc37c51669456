namespace Calretec.ProductSelector.UI.ViewModels
{
    #region Using Directives

    using System.IO;

    using Caliburn.Micro;

    #endregion

    /// <summary>
    /// Licence agreeement view model.
    /// </summary>
    public sealed class LicenceAgreementViewModel : ViewModelBase
    {
        #region Fields

        private bool _acceptLicence;

        private bool _canAcceptLicence;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenceAgreementViewModel"/> class. 
        /// </summary>
        /// <param name="eventAggregator">
        /// The eventAggregator.
        /// </param>
        /// <param name="licenceAgreement">The licence agreement.</param>
        public LicenceAgreementViewModel(
            IEventAggregator eventAggregator,
            byte[] licenceAgreement)
            : base(eventAggregator)
        {
            // Bytes are read as text with StreamReader's default UTF-8 decoding unless a byte
            // order mark says otherwise; RTF markup is kept, not rendered.
            this.Agreement = ConvertRtfBytesToString(licenceAgreement);
            this.DisplayName = "Calretec End-User Licence Agreement";
        }

        private static string ConvertRtfBytesToString(byte[] bytes)
        {            
            // A null array makes the MemoryStream constructor throw, so construction fails without
            // licence bytes.
            using (var memoryStream = new MemoryStream(bytes))
            using (var reader = new StreamReader(memoryStream))
            {
                return reader.ReadToEnd();
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>The install.</summary>
        public void Install()
        {
            // Closing with true signals acceptance to whoever opened the dialog; the call is not
            // awaited.
            this.TryCloseAsync(true);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the agreement.
        /// </summary>
        public string Agreement { get;  }

        /// <summary>
        /// Gets or sets a value indicating whether accept licence.
        /// </summary>
        public bool AcceptLicence
        {
            get
            {
                return this._acceptLicence;
            }

            set
            {
                this._acceptLicence = value;
                this.NotifyOfPropertyChange(() => this.AcceptLicence);
                // CanContinue is derived from AcceptLicence, so it must be re-announced whenever
                // acceptance changes or Caliburn's guard on Continue goes stale.
                this.NotifyOfPropertyChange(() => this.CanContinue);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether can accept licence.
        /// </summary>
        public bool CanAcceptLicence
        {
            get
            {
                return this._canAcceptLicence;
            }

            set
            {
                this._canAcceptLicence = value;
                // AcceptLicence is re-announced too, so bindings that depend on both values
                // refresh together.
                this.NotifyOfPropertyChange(() => this.AcceptLicence);
                this.NotifyOfPropertyChange(() => this.CanAcceptLicence);
            }
        }

        /// <summary>
        /// Gets a value indicating whether can continue.
        /// </summary>
        public bool CanContinue
        {
            get
            {
                // Continuing is allowed only once the licence has been accepted; CanAcceptLicence
                // plays no part here.
                return this.AcceptLicence;
            }
        }

        #endregion
    }
}
