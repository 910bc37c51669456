/*
 * Licence agreement view that lets the user accept only after the agreement text has been scrolled
 * to the end. Once loaded, it hooks scroll-bar scrolling and mouse wheel, enter and move events on
 * the text box. All of them run one check, which sets CanAcceptLicence on the view model once the
 * vertical scroll bar's value reaches its maximum. This code only ever sets the flag to true.
 */
using System.Windows;
using Calretec.ExpertEstimation.Client.ViewModels.LicenceAgreement;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Calretec.ExpertEstimation.Client.Views.LicenceAgreement
{
	/// <summary>
	/// Interaction logic for LicenceAgreementView.xaml
	/// </summary>
	public partial class LicenceAgreementView
    {
        public LicenceAgreementView()
        {
            InitializeComponent();
            Loaded += (sender, args) =>
            {
                LicenceAgreementTextBox.VerticalScrollBar.Scroll += LicenceAgreementScrolled;
                LicenceAgreementTextBox.MouseWheel += LicenceAgreementScrolled;
                LicenceAgreementTextBox.MouseEnter += LicenceAgreementScrolled;
                LicenceAgreementTextBox.MouseMove += LicenceAgreementScrolled;
            };
        }

        private void LicenceAgreementScrolled(object sender, ScrollEventArgs scrollEventArgs)
        {
            CheckCanAcceptLicenceAgreement();
        }

        private void LicenceAgreementScrolled(object sender, MouseWheelEventArgs e)
        {
            CheckCanAcceptLicenceAgreement();
        }

        private void LicenceAgreementScrolled(object sender, MouseEventArgs e)
        {
            CheckCanAcceptLicenceAgreement();
        }

        private void CheckCanAcceptLicenceAgreement()
        {
            // Example: with Maximum 0 (nothing to scroll) and Value 0 the test passes, so the
            // first mouse entry or move over the box enables acceptance.
            if (LicenceAgreementTextBox.VerticalScrollBar.Value >= LicenceAgreementTextBox.VerticalScrollBar.Maximum)
            {
                ((LicenceAgreementViewModel)DataContext).CanAcceptLicence = true;
            }
        }
    }
}
