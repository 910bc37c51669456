/*
 * Asks whether a formatting profile name already exists; NameExists starts false and is the
 * answer.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class FormattingProfileNameExistsClientRequest : ClientRequestBase
    {
        /// <summary>
        /// CurrentProfileId is optional and stays null when omitted; both inputs are read-only
        /// after construction.
        /// </summary>
        public FormattingProfileNameExistsClientRequest(string profileName, Guid? currentProfileId = null)
        {
            CurrentProfileId = currentProfileId;
            ProfileName = profileName;
        }

        public string ProfileName { get; }

        public Guid? CurrentProfileId { get; }

        public bool NameExists { get; set; }
    }
}
