using System.Linq.Expressions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    /// <summary>
    /// Информационное сообщение с текстом и уровнем сообщения.
    /// </summary>
    public class InfoMessage
    {
        /// <summary>
        /// Set only by the constructor, so a message cannot change after it is created.
        /// </summary>
        public string Message
        {
            get;
        }

        /// <summary>
        /// Like Message, set only by the constructor.
        /// </summary>
        public AlertSeverity Severity
        {
            get;
        }

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="InfoMessage"/> класса.
        /// </summary>
        /// <param name="message">Текст сообщения.</param>
        /// <param name="severity">Уровень сообщения</param>
        public InfoMessage(string message, AlertSeverity severity)
        {
            Message = message;
            Severity = severity;
        }
    }
}
