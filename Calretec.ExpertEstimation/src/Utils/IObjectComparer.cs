/*
 * Declares comparison helpers: ILogic records property differences between two items into two
 * string builders, and IObjectComparer compares a comparison object against a control object, then
 * exposes equality results and the values of each side as text.
 */
using System;
using System.Linq.Expressions;
using System.Text;

namespace Calretec.ExpertEstimation.Utils
{
    public interface ILogic
    {
        StringBuilder FirstItemDifferences { get; }
        StringBuilder SecondItemDifferences { get; }
        string FormatString { get; set; }

        bool AreNotEqual<T>(Expression<Func<T>> propertyA, Expression<Func<T>> propertyB, string prefix = "", string mappedPropertyName = "", string alternateDisplayValuePropertyA = "", string alternateDisplayValuePropertyB = "");
        /// <summary>
        /// Compares a nullable struct property with a value given as a string.
        /// </summary>
        bool AreNotEqual<T>(Expression<Func<T?>> propertyA, string propertyBValue, string prefix = "") where T : struct;

        void AddDifference(string propertyName, string firstItemValue, string secondItemValue, string prefix = "");

        void ClearDifferences();
    }

    public interface IObjectComparer<TComparisonObject, TControlObject>
    {
        string ComparisonValues { get; }

        string ControlValues { get; }

        bool IsEqual { get; }

        bool IsEquivalent { get; }

        void Compare(TComparisonObject comparison, TControlObject control);
    }
}
