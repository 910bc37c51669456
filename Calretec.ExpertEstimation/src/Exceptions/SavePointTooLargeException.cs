using System;

namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// Represents an error that occurred when attempting to store a Save Point as it was too large
    /// </summary>
    public class SavePointTooLargeException : Exception
    {
        /// <summary>
        /// Used when previous save points were included. It suggests excluding them as a way to get
        /// under the size limit.
        /// </summary>
        private const string MessageIncludePreviousSavePoints = "SavePoint is not able to be created as it is too large to be stored. Try creating without 'Include previous SavePoints in Project Backup'";
        private const string BaseMessage = "SavePoint is not able to be created as it is too large to be stored.";

        /// <summary>
        /// The constructor is private, so this factory is the only way to create the exception. The
        /// flag chooses whether the message includes that advice.
        /// </summary>
        public static SavePointTooLargeException CreateException(bool includePreviousSavePoints)
        {
            return new SavePointTooLargeException(includePreviousSavePoints ? MessageIncludePreviousSavePoints : BaseMessage);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SavePointTooLargeException"/> class.
        /// </summary>
        private SavePointTooLargeException(string message)
            : base(message)
        {
        }
    }
}
