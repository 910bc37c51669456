/*
 * Turns a WBS text value into a tree of typed objects. Wbs passes the text to the injected parser
 * factory and expects Parse to yield object arrays. Each array becomes a WbsFields with six
 * WbsField children, and each child holds an array of code and description pairs.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Import.Mappers;

namespace Calretec.ExpertEstimation.Import.Model
{
    public class Wbs : IWbs
    {
        public Wbs(
            string wbs,
            Func<string, IArrayParser> arrayParser
        )
        {
            // Each parsed element must be an object array, or the cast in Select throws
            // InvalidCastException when ToArray runs the query.
            var features = arrayParser(wbs).Parse();
            this.WbsFields = features
                .Select(v => new WbsFields((object[]) v))
                .ToArray();
        }

        public WbsFields[] WbsFields { get; private set; }
    }

    public class WbsFields 
    {
        public WbsFields(object[] values)
        {
            // Positions are fixed: index 0 is a boxed decimal, index 1 a string and indexes 2 to 7
            // six nested arrays. Fewer than eight elements throws IndexOutOfRangeException, a
            // count boxed as int fails to unbox, and all six fields are built whatever
            // NumberOfFields says.
            NumberOfFields = (decimal)values[0];
            Separator = (string)values[1];
            Field1 = new WbsField((object[])values[2]);
            Field2 = new WbsField((object[])values[3]);
            Field3 = new WbsField((object[])values[4]);
            Field4 = new WbsField((object[])values[5]);
            Field5 = new WbsField((object[])values[6]);
            Field6 = new WbsField((object[])values[7]);
        }

        public decimal NumberOfFields { get; set; }
        public string Separator { get; set; }
        public WbsField Field1 { get; set; }
        public WbsField Field2 { get; set; }
        public WbsField Field3 { get; set; }
        public WbsField Field4 { get; set; }
        public WbsField Field5 { get; set; }
        public WbsField Field6 { get; set; }
    }

    public class WbsField 
    {
        public WbsField(object[] wbsValues)
        {
            Title = (string)wbsValues[0];
            // Index 2 must itself be an object array of two-element arrays, code first and
            // description second.
            FieldLength = (decimal)wbsValues[1];
            FieldCodes = ((object[])wbsValues[2])
                .Select(v=>new WbsFieldCode((object[])v))
                .ToArray();
        }

        public string Title { get; }
        public decimal FieldLength { get; }
        public WbsFieldCode[] FieldCodes { get; }
    }

    public class WbsFieldCode 
    {
        public WbsFieldCode(object[] wbsValues)
        {
            Code = (string) wbsValues[0];
            Description = (string) wbsValues[1];
        }

        public string Code { get; set; }
        public string Description { get; set; }
    }
}
