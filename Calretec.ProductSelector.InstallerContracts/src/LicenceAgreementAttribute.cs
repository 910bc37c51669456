/*
 * Assembly-level attribute giving the path to the licence agreement content. AllowMultiple is
 * false, and Inherited keeps its default of true.
 */
using System;

namespace Calretec.ProductSelector.InstallerContracts
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public class LicenceAgreementAttribute : Attribute
    {
        public string LicenceAgreementContentPath
        {
            get;
            set;
        }

        public LicenceAgreementAttribute(string licenceAgreementContentPath)
        {
            LicenceAgreementContentPath = licenceAgreementContentPath;
        }
    }
}
