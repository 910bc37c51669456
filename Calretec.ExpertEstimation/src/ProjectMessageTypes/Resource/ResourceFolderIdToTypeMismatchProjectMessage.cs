using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Resource
{
    /// <summary>
    /// The ResourceFolderIdToTypeMismatchProjectMessage class. Provides features for the resource folder to resource type mismatch alert.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.BaseResources)]
    public class ResourceFolderIdToTypeMismatchProjectMessage : ProjectMessage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ResourceFolderIdToTypeMismatchProjectMessage class.
        /// </summary>
        public ResourceFolderIdToTypeMismatchProjectMessage()
        {

        }

        /// <summary>
        /// Initializes a new instance of the ResourceFolderIdToTypeMismatchProjectMessage class - and passing in an entityId
        /// </summary>
        /// <param name="resourceName">The name of the resource.</param>
        /// <param name="type">The resource type</param>
        /// <param name="resourceId">The id of the resource.</param>
        public ResourceFolderIdToTypeMismatchProjectMessage(string resourceName, ResourceType type, Guid resourceId)
        {
            // This constructor calls no base constructor with arguments. Every field is set here,
            // and Level is left to whatever the base assigns.
            Source = ProjectMessageSource.Resources;
            ViewTarget = ProjectMessageSource.Resources;
            ViewAction = ProjectMessageViewAction.Filter;
            EntityId = resourceId;
            // The text is built in code rather than from the resource file, and the enum name is
            // inserted as it stands. For example, "Rebar belongs to a resource folder that is not
            // a child of Material. …" is shown when type is Material.
            Message = resourceName + " belongs to a resource folder that is not a child of " + type + ". Calculations will not be run until the Resource Type/Category have been updated";
            // Adding Spread blocks spread calculations while this message stands. This assumes the
            // base has already created the list; if it is null, this line throws.
            CalculationsPrevented.Add(ScheduledCalculationType.Spread);
        }
        #endregion
        #region Message Logging

        /// <summary>
        /// The Default messge level for the ResourceFolderIdToTypeMismatchProjectMessage (Error).
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;

        /// <summary>
        /// Gets the Default message level for the current instance.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        #endregion

        #region Other Methods

        /// <summary>
        /// The copy is built by object initialiser, so the parameterless constructor runs first.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            // The copy gets the same CalculationsPrevented list instance. Level, details and names
            // are not copied.
            return new ResourceFolderIdToTypeMismatchProjectMessage
            {
                Source = Source,
                ViewTarget = ViewTarget,
                ViewAction = ViewAction,
                EntityId = EntityId,
                CalculationsPrevented = CalculationsPrevented,
                Message = Message
            };
        }
        #endregion
    }
}
