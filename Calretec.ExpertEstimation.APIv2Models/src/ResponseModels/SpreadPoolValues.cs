/*
 * Holds six nullable decimal figures (labour, material, plant, subcontract, other and total), each
 * in a private field. Setters store the value as given. Getters return null when the field is
 * unset; otherwise they pass the stored value through the Trunc extension with an argument of 15.
 * The raw value is therefore kept, and that step runs on every read.
 */
using Calretec.ExpertEstimation.Extensions;
using System;
using DecimalResults = System.Nullable<decimal>;
using DecimalVar = System.Nullable<decimal>;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class SpreadPoolValues
    {
        #region "Private Members"
        private DecimalVar _labour;
        private DecimalVar _material; 
        private DecimalVar _plant; 
        private DecimalVar _subcontract; 
        private DecimalVar _other;
        private DecimalVar _total;
        #endregion

        #region "Public Properties"
        public DecimalResults Labour { get { return _labour.HasValue ? (DecimalResults)_labour.Value.Trunc(15) : null; } set { _labour = value; } }
        public DecimalResults Material { get { return _material.HasValue ? (DecimalResults)_material.Value.Trunc(15) : null; } set { _material = value; } }
        public DecimalResults Plant { get { return _plant.HasValue ? (DecimalResults)_plant.Value.Trunc(15) : null; } set { _plant = value; } }
        public DecimalResults Subcontract { get { return _subcontract.HasValue ? (DecimalResults)_subcontract.Value.Trunc(15) : null; } set { _subcontract = value; } }
        public DecimalResults Other { get { return _other.HasValue ? (DecimalResults)_other.Value.Trunc(15) : null; } set { _other = value; } }
        public DecimalResults Total { get { return _total.HasValue ? (DecimalResults)_total.Value.Trunc(15) : null; } set { _total = value; } }
        #endregion
    }
}
