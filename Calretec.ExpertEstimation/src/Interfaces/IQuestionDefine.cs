namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Question define interface.
    /// </summary>
    public interface IQuestionDefine : IGetPersisted
    {
        /// <summary>
        /// Gets the order number of the question.
        /// </summary>
        int OrderNumber { get; }

        /// <summary>
        /// Gets the internal name of the question.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the question for the line.
        /// </summary>
        string Question { get; }

        /// <summary>
        /// Gets the value associated to the question.
        /// </summary>
        decimal? Value { get; }

        /// <summary>
        /// Gets the default value of the question.
        /// </summary>
        decimal DefaultValue { get; }

        /// <summary>
        /// Gets the preferred number of decimal places to display and use.
        /// </summary>
        int? DecimalPlaces { get; }

        /// <summary>
        /// Gets the minimum value of the question.
        /// </summary>
        decimal? MinValue { get; }

        /// <summary>
        /// Gets the maximum allowed value of the question.
        /// </summary>
        decimal? MaxValue { get; }

        /// <summary>
        /// Sets the order number.
        /// </summary>
        /// <param name="orderNumber">Zero relative order number of the define.</param>
        void SetOrderNumber(int orderNumber);

        /// <summary>
        /// Sets the question.
        /// </summary>
        /// <param name="question">The question to be asked.</param>
        void SetQuestion(string question);

        /// <summary>
        /// Sets the values.
        /// </summary>
        /// <param name="value">Optional actual value to be saved with the question</param>
        /// <param name="defaultValue">The default value of the question.</param>
        /// <param name="minValue">The lowest allowable value for the answer to the question.</param>
        /// <param name="maxValue">The maximum allowable value for the answer to the question.</param>
        /// <param name="decimalPlaces">Optional. The number of decimals allowed in the answer.</param>
        void SetValues(decimal? value, decimal defaultValue, decimal? minValue, decimal? maxValue, int? decimalPlaces);
    }
}
