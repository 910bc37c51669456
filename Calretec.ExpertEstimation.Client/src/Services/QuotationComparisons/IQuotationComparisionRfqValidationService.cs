using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

namespace Calretec.ExpertEstimation.Client.Services.QuotationComparisons
{
    /// <summary> Определяет логику валидации значении ячеек для диалога редактирования запросов на поставку. </summary>
    public interface IQuotationComparisionRfqValidationService : IRowValidationService<QuotationComparisonQuoterRfqRow>
    {
        /// <summary>
        /// Коллекция получен из <see cref="QuotationComparisonDataModel.Resources"/> при инициализации.
        /// </summary>
        ISet<string> QuotationComparisonResourceNames { get; }

        /// <summary>
        /// Количество ресурса, получен из <see cref="QuotationComparisonDataModel.ResourceRequirements"/>
        /// </summary>
        IReadOnlyDictionary<string, decimal?> QuotationComparisonResourceQuantityByName { get; }

        /// <summary>
        /// Коллекция получен из базы данных при инициализации. Нужен для автообновления.
        /// </summary>
        IReadOnlyDictionary<string, ResourceModel> ResourcesByName { get; }

        /// <summary>
        /// Стартовая коллекция кодов валюты для проверки на существования перед обновлением ресурса.
        /// </summary>
        ISet<string> ServerCurrencyCodes { get; }

        /// <summary>
        /// Стартовая коллекция кодов валюты, которые были открыты в проекте.
        /// По умолчанию/пустому проекту в колекции имеются валюты из <see cref="ServerCurrencyCodes"/>.
        /// </summary>
        ISet<string> ProjectCurrencyCodes { get; }

        /// <summary>
        /// Данные об сравнении цен на закупку. Обновляется при каждой открытии диалога.
        /// </summary>
        QuotationComparisonDataModel QuotationComparison { get; set; }

    }
}
