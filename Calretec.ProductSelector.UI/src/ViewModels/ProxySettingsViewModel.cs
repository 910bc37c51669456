/*
 * Collects a proxy user name and password and lists the missing fields in Errors. Ok is enabled
 * only when both fields are non-blank, and it closes the screen.
 */
using System.Text;
using Caliburn.Micro;

namespace Calretec.ProductSelector.UI.ViewModels
{
	public class ProxySettingsViewModel : ValidatableScreen
	{
		private string _userName;
		private string _password;

		public ProxySettingsViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
		{	
			DisplayName = "Proxy Settings";
		}

		public string UserName
		{
			get { return _userName; }
			set
			{
				_userName = value;
				NotifyOfPropertyChange(() => UserName);
				NotifyOfPropertyChange(() => CanOk);
				NotifyOfPropertyChange(() => Errors);
			}
		}

		public string Password
		{
			get { return _password; }
			set
			{
				_password = value;
				NotifyOfPropertyChange(() => CanOk);
				NotifyOfPropertyChange(() => Errors);
			}
		}

		public string Errors
		{
			get
			{
				// Rebuilt on every read, with one line per missing field and the password first.
				// For example, both fields blank give two lines.
				StringBuilder errors = new StringBuilder();
				if (string.IsNullOrWhiteSpace( _password)) errors.AppendLine("Password is required.");
				if (string.IsNullOrWhiteSpace(_userName)) errors.AppendLine("User name is required.");
				return errors.ToString();
			}
		}
		
		/// <summary>
		/// True only when no field is missing, because Errors is then empty.
		/// </summary>
		public bool CanOk => string.IsNullOrWhiteSpace(Errors);

		public void Ok()
		{
			// Checks CanOk again before closing, so calling Ok directly with missing fields does
			// nothing.
			if (CanOk) TryCloseAsync();
		}
	}
}
