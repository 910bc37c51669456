/*
 * Attribute that carries an integer export model version, set in the constructor and also settable
 * afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.ImportExport
{
    public sealed class ExportModelVersionAttribute : Attribute
    {
        public ExportModelVersionAttribute(int version)
        {
            Version = version;
        }

        public int Version
        {
            get;
            set;
        }
    }
}
