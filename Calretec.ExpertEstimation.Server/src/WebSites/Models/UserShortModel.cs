namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Simple user model.
    /// This is used when displaying a list of users.
    /// </summary>
    public class UserShortModel
    {
        /// <summary>
        /// Construct a new user short model
        /// </summary>
        public UserShortModel()
        {
        }

        /// <summary>
        /// Construct a new user short model, prepopulatabled with relevant user details
        /// </summary>
        /// <param name="id">Name part of the user identity</param>
        /// <param name="name">Domain part of the user identity</param>
        /// <param name="invitation">"Description" of the user, typically their name</param>
        /// <param name="isAdministrator">true if the user is identified as an administrator, false otherwise</param>
        public UserShortModel(string id, string name, string invitation, bool isAdministrator)
        {
            // Values are stored exactly as given, with no checks, and null is allowed.
            Id = id;
            Name = name;
            Invitation = invitation;
            IsAdministrator = isAdministrator;
        }

        /// <summary>
        /// Represents the name / emailaddress 
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The name part of the user identity.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The description of the user.
        /// </summary>
        public string Invitation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the flag is the user an administrator in the AD group.
        /// </summary>
        public bool IsAdministrator { get; set; }
    }
}
