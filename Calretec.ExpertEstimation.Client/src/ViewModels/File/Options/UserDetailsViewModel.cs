using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Client.Interfaces;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    /// <summary>
    /// The User Details page of the options: the name, e-mail address and phone number other users
    /// see in chat, and whether chat messages sent while offline are e-mailed. They are the
    /// server's record of this client's user (its user token), read from and saved to the server.
    /// </summary>
    public class UserDetailsViewModel : ViewModel, IAmAOptionsViewModel
    {
        private readonly IConnectedUsersQueryService _connectedUsersQueryService;
        private readonly IConnectedUsersCommandService _connectedUsersCommandService;
        private readonly IConnectedUsersProvider _connectedUsersProvider;
        private readonly ICurrentUser _currentUser;
        private string _userDisplayName;
        private string _emailAddress;
        private string _phoneNumber;
        private bool _enableOfflineMessages;

        public UserDetailsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IConnectedUsersQueryService connectedUsersQueryService, IConnectedUsersCommandService connectedUsersCommandService,
            IConnectedUsersProvider connectedUsersProvider, ICurrentUser currentUser)
            : base(clientEventBroker, securityProvider)
        {
            _connectedUsersQueryService = connectedUsersQueryService;
            _connectedUsersCommandService = connectedUsersCommandService;
            _connectedUsersProvider = connectedUsersProvider;
            _currentUser = currentUser;
        }

        public string HeaderText => "User Details";

        public string Description => null;

        [Required]
        [StringLength(255)]
        public string UserDisplayName
        {
            get => _userDisplayName;
            set { if (_userDisplayName == value) return; _userDisplayName = value; NotifyOfPropertyChange(); }
        }

        public string EmailAddress
        {
            get => _emailAddress;
            set { if (_emailAddress == value) return; _emailAddress = value; NotifyOfPropertyChange(); }
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set { if (_phoneNumber == value) return; _phoneNumber = value; NotifyOfPropertyChange(); }
        }

        public bool EnableOfflineMessages
        {
            get => _enableOfflineMessages;
            set { if (_enableOfflineMessages == value) return; _enableOfflineMessages = value; NotifyOfPropertyChange(); }
        }

        /// <summary>
        /// Reads this user's details from the server; the page is ready once they are known.
        /// </summary>
        public override void PopulateData()
        {
            var user = _connectedUsersQueryService.GetConnectedUser(new GetConnectedUserRequest { ConnectedUserId = _currentUser.UserId }).ConenctedUsers;
            if (user == null)
            {
                return;
            }

            UserDisplayName = user.DisplayName;
            EmailAddress = user.EmailAddress;
            PhoneNumber = user.PhoneNumber;
            EnableOfflineMessages = user.EnableOfflineMessages;
            IsReady = true;
        }

        /// <summary>
        /// Sends the details to the server and shows them in this client's list of users; the
        /// server's error messages when it refuses them.
        /// </summary>
        public string[] SaveDetails()
        {
            if (!IsReady)
            {
                return new string[0];
            }

            var response = _connectedUsersCommandService.UpdateUserDetails(new UpdateUserDetailsRequest
            {
                UserTokenId = _currentUser.UserId,
                DisplayName = UserDisplayName,
                EmailAddress = EmailAddress,
                PhoneNumber = PhoneNumber,
                EnableOfflineMessages = EnableOfflineMessages
            });
            if (!response.Success)
            {
                return response.ErrorMessages.Select(m => m.ToString()).ToArray();
            }

            _connectedUsersProvider.GetUser(_currentUser.UserId)?.UpdateUserDetails(UserDisplayName, EmailAddress, PhoneNumber);
            return new string[0];
        }

        /// <summary>
        /// Details the server did not give (not loaded) hold back no other page's save.
        /// </summary>
        bool IAmAOptionsViewModel.IsValid()
        {
            return !IsReady || IsValid();
        }
    }
}
