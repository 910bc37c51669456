/*
 * Formats and parses xBase-style values: picture-driven Transform for numbers, text and untyped
 * values, fixed-width integer and float text, scientific notation, rounding, empty values by type
 * code, type tests and Val. Numeric text flows from FloatToStrFit through RoundHalfAwayFromZero
 * and FloatToStrWidth. FloatToStrWidth formats with FormatEnUs, right-aligns with AlignNumberText
 * and may pass the result to ToScientific, whose exponent comes from IntToStrWidth and IntToStr.
 * Several of these read shared runtime state: Digits for field widths, DecimalSep and ThousandSep
 * for separators, and Science for the notation. IntToStrTrimmed and IntToStrWidth change Digits
 * for one nested call and restore it in finally, while ToScientific sets DecimalSep to '.' and
 * puts it back before each of its returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Windows.Forms;
using Sytarix;
using SytarixRuntimeState = Sytarix.Runtime.State;

namespace SytarixRTFuncs
{
    public sealed partial class Functions
    {
        #region || VO Compatibility Methods
        /// <summary>
        /// Formats a numeric value against an xBase picture: '9' and '#' take digits, '.' marks the
        /// decimal point, ',' is a thousands slot, and every other character is copied as it
        /// stands. Function flags parsed by ParsePictureFunctions can switch on comma/point swapping (British),
        /// blank-when-zero, parentheses for negatives, CR/DB suffixes and left alignment.
        /// </summary>
        public static string Transform(__VOFloat nValue, string cPicture)
        {
            string cRet = null;
            int iNdx = 0, iNums = 0, iDec;
            string cModPict = "";
            string cPict = "";

            // Separators are read once from the runtime state; cDecimalSep is used only by the
            // blank-when-zero step, and cThousandSep fills comma slots unless the British flag
            // swaps them.
            char cDecimalSep = (char)SytarixRuntimeState.DecimalSep;
            char cThousandSep = (char)SytarixRuntimeState.ThousandSep;

            TransformFunc wControlBits = default(TransformFunc);
            cModPict = ParsePictureFunctions(cPicture, ref wControlBits);
            bool British = (wControlBits & TransformFunc.British) == TransformFunc.British;
            // With the date function flag the whole picture is replaced by the date format, each
            // D, M and Y turned into a '#' digit slot; a format of "mm/dd/yyyy" becomes
            // "##/##/####".
            if ((wControlBits & TransformFunc.Date) == TransformFunc.Date)
            {
                cModPict = GetDateFormat().ToUpper().Replace('D', '#').Replace('M', '#').Replace('Y', '#');
            }
            // An empty picture falls back to 10 digit slots, or 20 when the value is 1E10 or more,
            // plus one '9' per decimal the value carries; 12.5 held with one decimal gets
            // "##########.9".
            if (cModPict.Length == 0)
            {
                cModPict = new string('#', (nValue < 1E10) ? 10 : 20);
                if (nValue.Decimals != 0)
                {
                    cModPict += "." + new string('9', nValue.Decimals);
                }
                cRet = cModPict;
            }

            // cRet keeps the picture text and drives the right-to-left merge below, while cPict
            // will hold the formatted digits.
            cRet = cModPict;
            bool fDecimal = true;
            // Counts digit slots: iNdx before the first '.', iNums after it, and a second '.'
            // counts as one more decimal slot. For "9,999.99" this gives iNdx 4 and iNums 2; the
            // comma counts as neither.
            for (int j = cModPict.Length - 1, i = 0; i <= j; i++)
            {
                char cPat = cModPict[i];
                if (cPat == '9' || cPat == '#')
                {
                    if (fDecimal)
                    {
                        iNdx++;
                    }
                    else
                    {
                        iNums++;
                    }
                }
                else if (cPat == '.')
                {
                    if (fDecimal)
                    {
                        fDecimal = false;
                    }
                    else
                    {
                        iNums++;
                    }
                }
            }

            // Builds a .NET custom numeric format from those counts: iNdx-1 '#' then one '0' so at
            // least one integer digit shows, then '.' and iNums '0's; "9,999.99" yields "###0.00".
            StringBuilder cPate = new StringBuilder(iNdx + iNums + 1);
            if (iNdx != 0)
            {
                cPate.Append('#', iNdx - 1);
                cPate.Append('0');
            }
            if (fDecimal == false)
            {
                cPate.Append('.');
            }
            if (iNums != 0)
            {
                cPate.Append('0', iNums);
            }
            string s1 = cPate.ToString();

            // Str is asked for the same width and decimals the picture allows; when its text
            // contains a '*', every digit placeholder in s1 becomes a literal '*' so stars fill
            // the picture instead of digits.
            string cStr = Str(new __Usual[] { nValue, iNdx + iNums + (iNums == 0 ? 0 : 1), iNums });
            if (cStr.IndexOf('*') > -1)
            {
                s1 = s1.Replace('#', '*');
                s1 = s1.Replace('0', '*');
            }

            // ToString uses the current culture's separator, while the blank-when-zero step below
            // searches for the runtime DecimalSep.
            cPict = nValue.Value.ToString(s1);

            // Blank-when-zero: a zero value becomes all blanks of the same length; a value between
            // -1 and 1 keeps only the separator and what follows, so "0.50" becomes " .50"; if no
            // separator is found the whole text is blanked.
            if ((wControlBits & TransformFunc.ZeroBlank) == TransformFunc.ZeroBlank)
            {
                if (nValue == 0.0)
                {
                    cPict = new string(' ', cPict.Length);
                }
                else if (System.Math.Abs(nValue.Value) < 1.0)
                {
                    iDec = cPict.IndexOf(cDecimalSep);
                    if (iDec == -1)
                    {
                        cPict = new string(' ', cPict.Length);
                    }
                    else
                    {
                        cPict = new string(' ', iDec) + cPict.Substring(iDec);
                    }
                }
            }

            // Merge pass: the picture in cRet is walked from its last character to its first while
            // iJ walks cPict from its end, so digits line up from the right. Picture "9,999.99"
            // with 1234.5 gives "1,234.50"; picture "9,999" with 12 gives "   12", the comma slot
            // turning blank once the digits run out.
            int iPos;
            int iLen = cRet.Length - 1;
            int iJ = cPict.Length - 1;

            // Have to build bytes/chars list at a time - performance
            //
            StringBuilder stb = new StringBuilder(iLen + 1);

            for (iPos = iLen; iPos >= 0; iPos--)
            {
                char cPicture_iPos1 = cRet[iPos];
                // Digit and point slots take the next formatted character from the right, or a
                // blank once cPict is used up; under British a point slot writes ',' instead.
                if (cPicture_iPos1 == '9' || cPicture_iPos1 == '#' || cPicture_iPos1 == '.')
                {   // copy value from original unmodified picture

                    if (iJ >= 0)
                    {
                        if (British && (cPicture_iPos1 == '.'))
                        {
                            stb.Insert(0, ',');
                        }
                        else
                        {
                            stb.Insert(0, cPict[iJ]);
                        }
                    }
                    else
                    {
                        stb.Insert(0, ' ');
                    }
                    iJ--;
                }
                else if (cPicture_iPos1 == ',')
                {
                    // A comma slot uses no formatted character: it shows the thousands separator
                    // ('.' under British) while formatted characters remain, a blank once they are
                    // gone, and when the only one left is a leading '-', the sign moves into the
                    // comma slot.
                    if (iJ >= 0)
                    {
                        if (iJ == 0 && (cPict[iJ] == '-'))
                        {
                            stb.Insert(0, cPict[iJ]);
                            iJ--;
                        }
                        else
                        {
                            if (British)
                            {
                                stb.Insert(0, '.');
                            }
                            else
                            {
                                stb.Insert(0, cThousandSep);
                            }
                        }
                    }
                    else
                    {
                        stb.Insert(0, ' ');
                    }
                }
                else
                {
                    // Any other picture character is copied as it stands and uses no formatted
                    // character.
                    stb.Insert(0, cPicture_iPos1);
                }
            }
            cPict = stb.ToString();
            if (nValue < 0.0)
            {
                // ParenLeft drops the first character of the merged text and wraps the rest in
                // parentheses, so the result is one character longer.
                if ((wControlBits & TransformFunc.ParenLeft) == TransformFunc.ParenLeft)
                {
                    cPict = "(" + SubStr(new __Usual[] { cPict, 2 }) + ")";
                }
                else if ((wControlBits & TransformFunc.ParenRight) == TransformFunc.ParenRight)
                {
                    // ParenRight puts '(' in place of one leading blank when there is one,
                    // otherwise drops the first character of the trimmed text; "  -12.50" becomes
                    // " (-12.50)".
                    s1 = cPict.Trim();
                    iDec = cPict.Length - s1.Length;

                    if (iDec == 0)
                    {
                        s1 = SubStr(new __Usual[] { s1, 2 });
                    }
                    else
                    {
                        iDec--;
                    }
                    cPict = new string(' ', iDec) + "(" + s1 + ")";
                }
            }
            // CR is added only for positive values and DB only for negative ones, each after a
            // blank, so zero gets neither suffix.
            if (nValue > 0.0)
            {
                if ((wControlBits & TransformFunc.Credit) == TransformFunc.Credit)
                {
                    cPict += " CR";
                }
            }
            else if (nValue < 0.0)
            {
                if ((wControlBits & TransformFunc.Debit) == TransformFunc.Debit)
                {
                    cPict += " DB";
                }
            }
            if ((wControlBits & TransformFunc.Left) == TransformFunc.Left)
            {
                // Left alignment moves leading blanks to the end, keeping the overall length.
                cPict = cPict.TrimStart().PadRight(cPict.Length);
            }
            cRet = cPict; // Return value
            return cRet;
        }

        public static string Transform(string c, string cPicture)
        {
            string cRet = null;
            TransformFunc wControlBits = default(TransformFunc);
            string cModPict = ParsePictureFunctions(cPicture, ref wControlBits);
            // The Upper flag upper-cases the whole source text before any slot is filled.
            if ((wControlBits & TransformFunc.Upper) == TransformFunc.Upper)
            {
                c = c.ToUpper();
            }
            int iLen = cModPict.Length;
            // With no picture left after the function flags, the text comes back as it is, apart
            // from the Upper flag.
            if (iLen == 0)
            {
                cRet = c;
            }
            else
            {
                // c goes through Pad with the picture length before the walk; positions in c and
                // the template are 1-based through SubStr, and iSrc moves only when a source
                // character is used up.
                c = Pad(c, iLen);
                cRet = "";
                int iSrc = 1;
                for (int iPos = 1; iPos <= iLen; iPos++)
                {
                    string cPat = SubStr(new __Usual[] { cModPict, iPos, 1u });
                    // '!' copies one source character upper-cased; A, N, X, 9 and # copy it as it
                    // is, with no check that it suits the slot.
                    if (cPat == "!")
                    {
                        cRet += SubStr(new __Usual[] { c, iSrc, 1u }).ToUpper();
                        iSrc++;
                    }
                    else if (InStr(cPat, "ANX9#"))
                    {
                        cRet += SubStr(new __Usual[] { c, iSrc, 1u });
                        iSrc++;
                    }
                    else
                    {
                        // Picture "99-99" on "1234" gives "12-34" with NonTemplate; without it the
                        // '-' takes the place of the '3', giving "12-4" followed by source
                        // character 5.
                        cRet += cPat;
                        // Unless the NonTemplate flag is set, a literal also uses up a
                        // source character, so it overwrites that character instead of being
                        // inserted before it.
                        if ((wControlBits & TransformFunc.NonTemplate) != TransformFunc.NonTemplate)
                        {
                            iSrc++;
                        }
                    }
                }
            }
            return cRet;
        }

        #region Helpers
        /// <summary>
        /// Formats an integer with Digits set to -1, which makes IntToStr trim leading blanks; the old
        /// setting is restored in finally even when IntToStr throws.
        /// </summary>
        internal static string IntToStrTrimmed(int lVal)
        {
            string cRet = null;
            int oldDigits = SytarixRuntimeState.Digits;

            SytarixRuntimeState.Digits = -1;
            try
            {
                cRet = IntToStr(lVal);
            }
            finally
            {
                SytarixRuntimeState.Digits = oldDigits;
            }
            return cRet;
        }

        /// <summary>
        /// Right-aligns the decimal digits of iSource in a field as wide as the runtime Digits
        /// setting and returns Digits stars when digits or sign do not fit; with Digits at -1 the
        /// field is 30 wide and leading blanks are removed. Digits 5 turns 42 into "   42"; Digits
        /// 2 turns 123 into "**".
        /// </summary>
        internal static string IntToStr(int iSource)
        {
            string cRet = null;
            uint q;
            int i, iDigits;
            uint uT;
            int iInd;
            bool fNeg;

            // iInd -1 marks the trimming mode applied at the end; i counts the free positions left
            // in the field.
            if (SytarixRuntimeState.Digits == -1)
            {
                // Digits have been set to max
                // We must trim extra blanks
                iInd = -1;
                i = 30;
            }
            else
            {
                iInd = 0;
                i = SytarixRuntimeState.Digits;
            }

            bool lLeadPlus = false;
            fNeg = false;
            // Negative values work on the magnitude as unsigned. A magnitude above 999,999,999 has
            // ten digits, so the field is widened by one for the sign and lLeadPlus has the text
            // before the sign removed later.
            if (iSource < 0)
            {
                fNeg = true;
                uT = (uint)(-1 * iSource);
                if (uT > 999999999)
                { // We may loose sign need more Byte
                    i++;
                    lLeadPlus = true;
                }
            }
            else
            {
                uT = (uint)iSource;
            }
            uint fieldWidth = (uint)i;
            StringBuilder cBuffer = new StringBuilder((int)fieldWidth);
            cBuffer.Append(' ', (int)fieldWidth);
            iDigits = (int)fieldWidth - 1;

            // Zero still needs one '0' in the last position, because the loop below writes nothing
            // for it.
            if (uT == 0)
            {
                cBuffer[iDigits] = '0';
                i--;
                iDigits--;
            }
            // Digits are written from the right; when the last free position is filled and digits
            // remain, the result is Digits stars. With Digits 3, 1234 writes 4, 3 and 2, then
            // finds 1 left and returns "***".
            while (uT != 0)
            {
                q = uT % 10;
                uT = uT / 10;
                cBuffer[iDigits] = (char)(48 + (byte)q);
                i--;
                if (i == 0 && uT != 0)
                {
                    cRet = new string('*', SytarixRuntimeState.Digits);
                    return cRet;
                }
                iDigits--;
            }
            // A negative value needs one more free position for '-'; with none left the result is
            // stars, so Digits 2 turns -12 into "**".
            if (fNeg)
            {
                if (i == 0)
                {
                    cRet = new string('*', SytarixRuntimeState.Digits);
                    return cRet;
                }
                cBuffer[iDigits] = '-';
                if (lLeadPlus)
                {
                    if (iDigits > -1)
                    {
                        cBuffer.Remove(0, iDigits);
                        iDigits = -1;
                    }
                }
            }
            else
            {
                // For positive values iDigits steps forward onto the first digit, so only blanks
                // lie before it.
                iDigits++;
                i++;
            }
            // In trimming mode everything before the first character is removed: with Digits -1,
            // -42 is written at the end of the 30-character field and comes back as "-42".
            if (iInd == -1 && iDigits > -1)
            { // When digits set to max and No extra blank at left
                cBuffer.Remove(0, iDigits);
            }
            cRet = cBuffer.ToString(); // Return value
            return cRet;
        }

        /// <summary>
        /// Sets Digits to the requested width for the nested call and restores it in finally. With
        /// decimals there must be room for one integer digit and the point; the difference is cast
        /// to int so a width smaller than the decimals gives a negative number, not a large
        /// unsigned one, and width 3 with 5 decimals yields "***".
        /// </summary>
        internal static string IntToStrWidth(int lSource, uint uiLen, uint uiDec)
        {
            string cRet = null;
            int oldDigits = SytarixRuntimeState.Digits;
            string cBuff = "";

            SytarixRuntimeState.Digits = (int)uiLen;
            try
            {
                if (uiDec != 0)
                {
                    if ((int)(uiLen - uiDec - 1) > 0)
                    {
                        cBuff = FloatToStrWidth(lSource, uiLen, uiDec);
                    }
                    else
                    {
                        cBuff = new string('*', (int)uiLen);
                    }
                }
                else
                {
                    cBuff = IntToStr(lSource);
                }
            }
            finally
            {
                SytarixRuntimeState.Digits = oldDigits;
            }
            cRet = cBuff;
            return cRet;
        }

        /// <summary>
        /// Formats to uiDec decimals with '.', turns text longer than uiLen into uiLen stars, then
        /// right-aligns it through AlignNumberText and applies scientific form or the runtime
        /// decimal separator. 3.14159 at width 6 with 2 decimals gives "3.14" from FormatEnUs and "
        /// 3.14" after alignment.
        /// </summary>
        internal static string FloatToStrWidth(__VOFloat voflSource, uint uiLen, uint uiDec)
        {
            uint i, iDec;

            uint uiSaveDec = uiDec;

            // Rounding is done at 15 decimals at most; the requested count is kept in uiSaveDec
            // for padding by AlignNumberText.
            uiDec = Math.Min(15, uiDec); // is digits limited by Double processing?

            string cRet = "";
            // i is the size handed to FormatEnUs: the width itself when that exceeds Digits,
            // otherwise width plus decimals plus the point.
            if (uiLen > (uint)SytarixRuntimeState.Digits)
            {
                i = uiLen;
            }
            else
            {
                i = uiLen + uiDec;
                if (uiDec != 0)
                {
                    i++;
                }
            }
            cRet = (string)FormatEnUs((double)voflSource, i, uiDec);

            // iDec holds the 1-based position of '.', 0 when absent. In the decimal branch it ends
            // as that position plus uiDec, which equals the text length when FormatEnUs gave uiDec
            // decimals; "3.14" gives 4. Without a point it is the text length.
            iDec = (uint)(cRet.IndexOf('.') + 1);
            i = (uint)cRet.Length;
            if (iDec != 0)
            {
                if (uiDec != 0)
                {
                    iDec--;
                    StringBuilder sb = new StringBuilder(cRet);
                    sb[(int)iDec] = '.';
                    iDec += uiDec;
                    while (iDec > i)
                    {
                        if ((int)i >= sb.Length)
                        {
                            sb.Append('0');
                        }
                        else
                        {
                            sb[(int)i] = '0';
                        }
                        i++;
                    }
                    cRet = sb.ToString();
                    iDec++;
                }
                else
                {
                    i = iDec - 1;
                    iDec = i;
                }
            }
            else
            {
                iDec = i;
            }

            string cRet1;
            // Text longer than the field cannot be shown, so the whole field becomes stars:
            // 12345.67 at width 6 with 2 decimals is 8 characters and gives "******".
            if (iDec > uiLen)
            {
                cRet1 = new string('*', (int)uiLen);
            }
            else
            {
                iDec = (uint)(cRet.IndexOf('.') + 1);
                // Alignment gets the requested decimals from uiSaveDec, not the count capped at
                // 15.
                cRet = AlignNumberText(cRet, uiLen, uiSaveDec);

                // If AlignNumberText moved the point to the left, integer digits were cut off, so the field
                // becomes stars.
                if ((uint)(cRet.IndexOf('.') + 1) < iDec)
                {
                    cRet1 = new string('*', (int)uiLen);
                }
                else
                {
                    // With Science on, the aligned text goes to ToScientific; otherwise any '.'
                    // becomes the runtime decimal separator, so 3.14 with ',' as separator shows "
                    // 3,14".
                    if (SytarixRuntimeState.Science)
                    {
                        cRet = ToScientific(cRet);
                    }
                    else if (SytarixRuntimeState.DecimalSep != '.')
                    {
                        if (cRet.IndexOf('.') > -1)
                        {
                            cRet = cRet.Replace('.', (char)SytarixRuntimeState.DecimalSep);
                        }
                    }
                    cRet1 = cRet;
                }
            }

            return cRet1;
        }

        /// <summary>
        /// Formats with the en-US number format, cached in enUsNumberFormat on first use, using
        /// "0." plus nDec zeros, or "0" for no decimals; the text has no grouping and '.' as point,
        /// e.g. 3.14159 with 2 decimals gives "3.14".
        /// </summary>
        internal static __Usual FormatEnUs(double xd, uint nSize, uint nDec)
        {
            string cRet = "";
            if (enUsNumberFormat == null)
            {
                enUsNumberFormat = CultureInfo.GetCultureInfo("en-us").NumberFormat;
            }
            if (nDec != 0)
            {
                StringBuilder sb = new StringBuilder("0.");
                sb.Append('0', (int)nDec);
                cRet = xd.ToString(sb.ToString(), enUsNumberFormat);
            }
            else
            {
                cRet = xd.ToString("0", enUsNumberFormat);
            }
            return cRet;
        }

        /// <summary>
        /// Right-aligns numeric text in a field of uiLen characters inside a 256-blank buffer,
        /// ending at index uiLen-1, and fills missing decimals with '0'. "42" at width 6 with 2
        /// decimals becomes " 42.00", with the runtime separator in place of the point.
        /// </summary>
        internal static string AlignNumberText(string lpbNum, uint uiLen, uint uiDec)
        {
            StringBuilder psz = new StringBuilder(256);
            psz.Append(' ', 256);

            uint uiPDec = 0;

            int i, j;

            uint iSI;
            // iSI starts as the separator index in the output field; width 6 with 2 decimals gives
            // 3.
            if (uiDec != 0)
            {
                iSI = uiLen - uiDec - 1;
            }
            else
            {
                iSI = 0;
            }
            if (!string.IsNullOrEmpty(lpbNum))
            {
                uint iLen = (uint)lpbNum.Length;
                // iSF is the last source index considered, capped by the field width.
                uint iSF = Math.Min(uiLen, iLen) - 1;

                j = (int)iSF;
                i = (int)uiLen;

                // With decimals, trailing blanks are skipped, then the last '.' is searched; iSF
                // becomes the index where the decimals must end and iSI the point index in the
                // source. For "3.14" the point is at 1, so iSF is 3 and iSI 1.
                if (iSI != 0)
                {
                    uint k;
                    for (k = iSF + 1; k != 0; k--)
                    {
                        if (lpbNum[(int)k - 1] != ' ')
                        {
                            break;
                        }
                        iSF--;
                    }
                    for (k = iSF + 1; k != 0; k--)
                    {
                        if (lpbNum[(int)k - 1] == '.')
                        {
                            uiPDec = k - 1;
                            break;
                        }
                    }
                    if (uiPDec != 0)
                    {
                        iSF = uiPDec + uiDec;
                        iSI = iSF - uiDec;
                    }
                    else
                    {
                        // MUST have one of these...
                        iSF++;
                        // When no '.' is found after the first character, the separator goes right
                        // after the last character and uiDec places follow it: for "42" iSI is 2
                        // and iSF 4.
                        iSI = iSF;
                        iSF += uiDec;
                    }
                }
                else
                {
                    if (iSF != 0)
                    {
                        for (uint k = iSF + 1; k != 0; k--)
                        {
                            if (lpbNum[(int)k - 1] == ' ')
                            {
                                j = (int)k - 1;
                                iSF = (uint)j;
                                break;
                            }
                        }
                    }
                }
                // The terminator sits just past the field and is cut off by the final ToString;
                // writing then starts at uiLen-1.
                psz[i] = '\0';
                i--;

                // Positions from iSF down to j lie past the source text and are generated: '0' for
                // each missing decimal and the runtime separator at iSI. For "42" this writes '0',
                // '0' and the separator into indexes 5, 4 and 3.
                for (; iSF > (uint)j; iSF--)
                {
                    if (iSF == iSI)
                    {
                        psz[i] = (char)SytarixRuntimeState.DecimalSep;

                    }
                    else
                    {
                        psz[i] = '0';
                    }
                    i--;
                }
                // Source characters are then copied right to left. While fLead holds (decimals
                // wanted and no sign met yet), blanks become '0', or the separator at iSI, and a
                // '+' or '-' is copied and ends that mode. For "3.14" at width 6 the copy fills
                // indexes 5 to 2, leaving "  3.14".
                bool fLead = iSI != 0;
                j = (int)iSF;
                while (j >= 0 && i >= 0)
                {
                    if (fLead)
                    {
                        if (lpbNum[j] == '-' || lpbNum[j] == '+')
                        {
                            psz[i] = lpbNum[j];
                            fLead = false;
                        }
                        else if (lpbNum[j] == ' ')
                        {
                            if (j == (int)iSI)
                            {
                                psz[i] = (char)SytarixRuntimeState.DecimalSep;

                            }
                            else
                            {
                                psz[i] = '0';
                            }
                        }
                        else if (lpbNum[j] == '.')
                        {
                            psz[i] = lpbNum[j];
                        }
                        else
                        {
                            psz[i] = lpbNum[j];
                        }
                    }
                    else
                    {
                        psz[i] = lpbNum[j];
                    }
                    if (j == (int)iSI)
                    {
                        iSI = (uint)i;
                    }
                    j--;
                    i--;
                }
            }
            // Only the first uiLen characters, at most 256, are returned; positions before the
            // copied text stay blank.
            return psz.ToString(0, Math.Min((int)uiLen, 256));
        }


        /// <summary>
        /// Rewrites fixed-point text as a mantissa with one digit before the point, then 'e', an
        /// exponent sign and exponent digits, using at least Digits as the target length.
        /// </summary>
        internal static string ToScientific(string pszRet)
        {
            uint iD = 0, uiLen, uiXp = 0, ifDigit, iB, iR = 0;
            bool fZ, fM = false, fLead;
            string cRet2 = "";
            uint uiOldPoint;
            uint uiSize;
            uint uiDigits;
            int iI, iJ, iS;

            uiSize = (uint)pszRet.Length;
            uiDigits = uiSize;
            StringBuilder psz = new StringBuilder(pszRet);

            uiOldPoint = SytarixRuntimeState.DecimalSep;
            SytarixRuntimeState.DecimalSep = '.';

            char cAscIin;
            // Each blank or '-' met removes one character from the front of psz and is taken out
            // of uiSize; iD records the index in the original text of '.' or of the saved
            // separator. For "  123.45" uiSize becomes 6 and iD 5.
            for (uint i = 0; i < uiDigits; i++)
            {
                cAscIin = pszRet[(int)i];
                if (cAscIin == ' ')
                {
                    uiSize--;
                    psz.Remove(0, 1);
                }
                else if (cAscIin == '-')
                {
                    uiSize--;
                    psz.Remove(0, 1);
                    fM = true;
                }
                else if (cAscIin == '.')
                {
                    iD = i;
                }
                if (cAscIin == uiOldPoint)
                {
                    iD = i;
                }
            }

            // Text made only of blanks and '-' is returned unchanged.
            if (uiSize == 0)
            {
                SytarixRuntimeState.DecimalSep = uiOldPoint;
                cRet2 = pszRet;
                return cRet2;
            }

            StringBuilder psz1 = new StringBuilder(60);
            psz1.Append('\0', 60);
            // uiXp is the number of characters after the point and iD becomes the number before
            // it; ifDigit, the exponent, is one less. "  123.45" gives 2, 3 and 2, matching 123.45
            // = 1.2345 × 10^2.
            uiXp = uiDigits - iD - 1;
            iD = uiSize - uiXp - 1;

            ifDigit = iD - 1;
            if (fM)
            {
                psz1[0] = '-';
                iB = 1;
                uiSize++;
            }
            else
            {
                iB = 0;
            }

            if (uiDigits < (uint)SytarixRuntimeState.Digits)
            {
                uiDigits = (uint)SytarixRuntimeState.Digits;
            }

            psz1[(int)iB] = psz[0];
            iB++;
            // A leading zero means a value below 1: "0." is dropped, each further zero raises
            // ifDigit and the exponent sign becomes '-'. For "0.00123" ifDigit ends at 3 and the
            // mantissa starts with '1'; if only zeros remain, the text is returned unchanged.
            if (psz[0] == '0')
            {
                ifDigit = 1;
                cAscIin = '-';
                uiSize--;
                psz.Remove(0, Math.Min(2, psz.Length));
                fZ = false;
                while (psz.Length > 0 && uiSize != 0)
                {
                    if (psz[0] == '0')
                    {
                        psz.Remove(0, 1);
                        uiSize--;
                        ifDigit++;
                    }
                    else
                    {
                        fZ = true;
                        break;
                    }
                }
                if (!fZ)
                {
                    SytarixRuntimeState.DecimalSep = uiOldPoint;
                    cRet2 = pszRet;
                    return cRet2;
                }
                psz1[(int)iB - 1] = psz[0];
                uiXp = 0;
                iR = 1;
                iD = uiSize - 1;
            }
            else
            {
                iR = 1;
                cAscIin = '+';
            }
            // iXp is the number of digits to the right of the radix point
            //
            psz1[(int)iB] = '.';
            iB++;
            // The remaining digits follow the mantissa point; with decimals they are copied in two
            // passes, the second placing the fraction digits from iD+1 onward so the source point
            // is passed over.
            if (uiXp != 0)
            {
                for (iI = (int)iB, iJ = (int)iR, iS = 1; (uint)iS <= uiSize; iS++)
                {
                    if (!(iI < psz1.Length && iJ < psz.Length))
                    {
                        break;
                    }
                    psz1[iI++] = psz[iJ++];
                }
                iB = iD + 1;
                iI = (int)iB;
                iJ = (int)(iD + 1);
                iS = 1;
                if (iI < 0)
                {
                    iJ -= iI;
                    iS -= iI;
                    iI = 0;
                }
                for (; (uint)iS <= uiXp; iS++)
                {
                    if (!(iI < psz1.Length && iJ < psz.Length))
                    {
                        break;
                    }
                    psz1[iI++] = psz[iJ++];
                }
                iB += uiXp;
            }
            else
            {
                for (iI = (int)iB, iJ = (int)iR, iS = 1; (uint)iS <= uiSize; )
                {
                    if (!(iI < psz1.Length && iJ < psz.Length))
                    {
                        break;
                    }
                    psz1[iI++] = psz[iJ++];
                    iS++;
                }
            }

            // When the mantissa plus 'e', sign and two exponent digits exceed the target length,
            // the mantissa is cut to leave four places and rounded: a cut digit above '4' adds one
            // to the kept digits from the right, each '9' turning to '0' and carrying; reaching
            // the point sets the first character to '1' and raises ifDigit.
            if (uiSize + 2 + 2 > uiDigits)
            {
                iB = uiDigits - 2 - 2;
                uiLen = 2;
                fLead = (uint)psz1[(int)iB] > '4';
                for (iR = iB - 1; fLead && iR != 0; iR--)
                {
                    byte psz1Bavl = (byte)psz1[(int)iR];
                    if (psz1Bavl != SytarixRuntimeState.DecimalSep)
                    {
                        psz1Bavl += 1;
                        if (psz1Bavl <= '9')
                        {
                            fLead = false;
                        }
                        else
                        {
                            psz1Bavl = (byte)'0';
                        }
                        psz1[(int)iR] = (char)psz1Bavl;
                    }
                    else
                    {
                        // radix point - end of string
                        fLead = false;
                        psz1[0] = '1';
                        ifDigit++;
                    }
                }
            }
            else
            {
                iB = iD + uiXp + 1;
                // Otherwise the exponent gets whatever length is left after the mantissa and the
                // two characters before it.
                uiLen = uiDigits - (iB + 2);
            }
            psz1[(int)iB] = 'e';
            psz1[(int)(iB + 1)] = cAscIin;

            // The exponent magnitude is formatted to uiLen characters and its blanks turned into
            // zeros, so 2 at length 2 gives "02".
            cRet2 = IntToStrWidth((int)ifDigit, uiLen, 0);
            cRet2 = cRet2.Replace(' ', '0');
            try
            {
                for (iI = (int)iB, iJ = 0, iS = 1; (uint)iS <= uiLen; iS++)
                {
                    psz1[iI++] = cRet2[iJ++];
                }
            }
            catch (Exception)
            {
                // digits that do not fit are dropped
            }
            SytarixRuntimeState.DecimalSep = uiOldPoint;

            cRet2 = psz1.ToString(0,
                Math.Min(psz1.Length, (int)(iB + uiLen))); // Return value
            return cRet2;
        }


        /// <summary>
        /// Fits a value into uiLen characters with uiDec decimals: it is formatted wider, with room
        /// for decimals and point, then leading blanks and signs are stripped until it fits. If a
        /// '-' cannot be kept, one decimal is given up and it tries again; with none left the
        /// result is uiLen stars. With Science off and '.' as separator, -1.5 at length 4 with 2
        /// decimals formats as "  -1.50", cannot keep its sign, and the retry with 1 decimal gives
        /// "-1.5".
        /// </summary>
        internal static string FloatToStrFit(__VOFloat voflSource, uint uiLen, uint uiDec)
        {
            bool fLead = true;
            string cBuffer = "";
            string cRet;
            bool fStar = false;

            // uint.MaxValue asks for a width of 30 minus the decimals and point, and sets fStar so
            // that only leading blanks are stripped.
            if (uiLen == uint.MaxValue)
            {
                fStar = true;
                uiLen = 30 - uiDec - 1;
            }
            uint uiFullLen = uiLen;

            if (uiDec != 0)
            {
                uiFullLen = uiLen + uiDec + 1;
            }
            // Values with more decimals than requested are first rounded half away from zero.
            if (voflSource.Decimals > uiDec)
            {
                voflSource = RoundHalfAwayFromZero(voflSource, uiDec);
            }

            cBuffer = FloatToStrWidth(voflSource, uiFullLen, uiDec);

            // Star text from FloatToStrWidth is only cut to uiLen.
            if (cBuffer[0] == '*')
            {
                if (cBuffer.Length > uiLen)
                {
                    cBuffer = cBuffer.Substring(0, (int)uiLen);
                }
            }
            else
            {
                StringBuilder sb = new StringBuilder(cBuffer);
                bool fNeg = false;
                if (fStar)
                {
                    while (sb[0] == ' ')
                    {
                        sb.Remove(0, 1);
                    }
                }
                else
                {
                    // Leading blanks, '+' and '-' are dropped one at a time until the text is down
                    // to uiLen or a digit is met; a dropped '-' sets fNeg.
                    while (fLead && uiFullLen > uiLen)
                    {
                        int iBufStart = 0;
                        if (sb[iBufStart] == ' ')
                        {
                            sb.Remove(0, 1);
                            uiFullLen--;
                        }
                        else if (sb[iBufStart] == '-')
                        {
                            fNeg = true;
                            sb.Remove(0, 1);
                            uiFullLen--;
                        }
                        else if (sb[iBufStart] == '+')
                        {
                            sb.Remove(0, 1);
                            uiFullLen--;
                        }
                        else
                        {
                            fLead = false;
                        }
                    }
                }
                // The sign is put back only when stripping stopped at a digit; if it stopped on
                // the length limit, there is no room left for '-'.
                if (fNeg)
                {
                    if (fLead == false)
                    {
                        sb.Insert(0, '-');
                    }
                    else
                    {
                        // Try again with one less decimal point
                        if (uiDec != 0)
                        {
                            cRet = FloatToStrFit(voflSource, uiLen, uiDec - 1);
                            return cRet;
                        }
                        else
                        {
                            StringBuilder r = new StringBuilder();
                            cRet = r.Insert(0, "*", (int)uiLen).ToString();
                            return cRet;
                        }
                    }
                }
                cBuffer = sb.ToString(0,
                    Math.Min((int)uiLen, sb.Length));
            }
            // If fieldspec too small it will fill with stars.
            cRet = cBuffer;    // Return value
            return cRet;
        }


        /// <summary>
        /// Formats the value with nDec decimals through FormatEnUs and reads it back with en-US
        /// rules. If a digit from 5 to 9 follows the nDec decimals, the text is cut before it and
        /// one unit in the last kept decimal is added, or subtracted for negatives.
        /// </summary>
        internal static double RoundHalfAwayFromZero(__VOFloat xd, uint nDec)
        {
            int i, i2;
            char cNext;
            bool mRet = false, fNeg;
            String cBuf = "";

            fNeg = (xd < 0);
            cBuf = (string)FormatEnUs((double)xd, 30, nDec);

            if (!string.IsNullOrEmpty(cBuf))
            {
                // i is the 1-based point position and i2 the index just past nDec decimals, so
                // cBuf[i2] is the first digit beyond them.
                i = cBuf.IndexOf('.') + 1;
                if (i > 0)
                {
                    i2 = i + (int)nDec;
                    // The check is only made when a digit exists beyond nDec decimals; otherwise
                    // the text is already calvetro.
                    if (i2 < 30 && i2 < cBuf.Length)
                    {
                        cNext = cBuf[i2];
                        mRet = !(cNext < '5' || cNext > '9');
                        cBuf = cBuf.Substring(0, i2);
                    }
                }
            }
            else
            {
                // An empty formatted text reads as zero.
                cBuf = "0";
            }

            double dRet = Convert.ToDouble(cBuf, CultureInfo.GetCultureInfo("en-us").NumberFormat);
            double fAdd = 0.0;
            // fAdd is 10 to the power of -nDec, so nDec 2 adds 0.01; for nDec above 15 it stays 0
            // and nothing changes.
            if (mRet)
            {
                if (nDec == 0)
                {
                    fAdd = 1;
                }
                else if (nDec == 1)
                {
                    fAdd = 1E-001;
                }
                else if (nDec == 2)
                {
                    fAdd = 1E-002;
                }
                else if (nDec == 3)
                {
                    fAdd = 1E-003;
                }
                else if (nDec == 4)
                {
                    fAdd = 1E-004;
                }
                else if (nDec == 5)
                {
                    fAdd = 1E-005;
                }
                else if (nDec == 6)
                {
                    fAdd = 1E-006;
                }
                else if (nDec == 7)
                {
                    fAdd = 1E-007;
                }
                else if (nDec == 8)
                {
                    fAdd = 1E-008;
                }
                else if (nDec == 9)
                {
                    fAdd = 1E-009;
                }
                else if (nDec == 10)
                {
                    fAdd = 1E-010;
                }
                else if (nDec == 11)
                {
                    fAdd = 1E-011;
                }
                else if (nDec == 12)
                {
                    fAdd = 1E-012;
                }
                else if (nDec == 13)
                {
                    fAdd = 1E-013;
                }
                else if (nDec == 14)
                {
                    fAdd = 1E-014;
                }
                else if (nDec == 15)
                {
                    fAdd = 1E-015;
                }
                if (fNeg)
                {
                    dRet -= fAdd;
                }
                else
                {
                    dRet += fAdd;
                }
            }

            return dRet;
        }

        #endregion
        #endregion


        #region || Instantiation

        /// <summary>
        /// Returns the empty value for a numeric type code: integer zero for codes 1, 11, 12, 13
        /// and 14, a float 0.0 for 3, 15 and 16, an empty string, date 0, false, a null object for
        /// 6 and 9, or NIL for both 0 and 19. Any other code throws an argument error that carries
        /// the code.
        /// </summary>
        public static Sytarix.__Usual EmptyUsual(uint type)
        {
            __Usual empty = default(__Usual);
            switch (type)
            {
                case 5: // Array
                    empty = (__Usual)(__Array)null;
                    break;
                case 11: // dword
                case 13: // dwordptr
                case 14: // int
                case 1: // byte
                case 12: // int8
                    empty = new __Usual(0);
                    break;
                case 3: // Float
                case 15: // Ptr
                case 16: // __WinBool
                    empty = new __Usual(new __VOFloat(0.0, 0, 1));
                    break;
                case 7: // String
                    empty = new __Usual("");
                    break;
                case 2: // Date
                    empty = new __Usual(new __VODate(0));
                    break;
                case 8: // Logic
                    empty = new __Usual(false);
                    break;
                case 6: // Object
                    empty = new __Usual((object)null);
                    break;
                case 17: // PSZ
                    empty = __Usual.Psz2Usual(new __Psz(null));
                    break;
                case 18: // Codeblock
                    empty = new __Usual(IntPtr.Zero);
                    break;
                case 10: // Symbol
                    empty = new __Usual(new __Symbol(null));
                    break;
                case 19: // NIL
                    empty = new __Usual(__Usual._NIL);
                    break;
                case 0: // __Unkown?
                    empty = new __Usual(__Usual._NIL);
                    break;
                case 9: // Void
                    empty = new __Usual((object)null);
                    break;
                default:
                    throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:EMPTYUSUAL", "type", 1,
                        SR.GetString("InvalidArgValue"),
                        new __Array(new __Usual[] { type }));
            }
            return empty;
        }
        #endregion

        #region || Testing
        /// <summary>
        /// These tests only forward to the matching __Usual properties.
        /// </summary>
        public static bool IsArray(__Usual u)
        {
            return u.IsArray;
        }

        public static bool IsDate(__Usual u)
        {
            return u.IsDate;
        }

        public static bool IsFloat(__Usual u)
        {
            return u.IsFloat;
        }

        public static bool IsLogic(__Usual u)
        {
            return u.IsLogic;
        }

        public static bool IsNil(__Usual u)
        {
            return u.IsNil;
        }

        public static bool IsNumeric(__Usual u)
        {
            return u.IsNumeric;
        }
        #endregion

        /// <summary>
        /// Dispatches on the runtime type of expr in a fixed order: any numeric goes to the float
        /// overload, then the date, logic and string overloads; NIL gives an empty string; an
        /// object with a TRANSFORM method gets the picture through Send. Anything else raises an
        /// argument error naming expr.
        /// </summary>
        public static string Transform(__Usual expr, string picture)
        {
            if (expr.IsNumeric)
            {
                return Transform((__VOFloat)expr, picture);
            }
            else if (expr.IsDate)
            {
                return Transform((__VODate)expr, picture);
            }
            else if (expr.IsLogic)
            {
                return Transform((bool)expr, picture);
            }
            else if (expr.IsString)
            {
                return Transform((string)expr, picture);
            }
            else if (expr.IsNil)
            {
                return "";
            }
            else if (expr.IsObject && IsMethod(__Usual.ToObject(expr), "TRANSFORM"))
            {
                return (string)Send(new __Usual[] { expr, new __Symbol("TRANSFORM"), picture });
            }
            throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:TRANSFORM", nameof(expr), 1, SR.GetString("InvalidArgType"), new __Array(new __Usual[] { expr }));
        }

        /// <summary>
        /// Only trailing characters in blankChars are removed; leading blanks stay.
        /// </summary>
        public static string Trim(string s) { return s.TrimEnd(blankChars); }

        public static string Upper(string s) { return s.ToUpper(); }
        /// <summary>
        /// Upper-cases the caller's variable in place and also returns the new text.
        /// </summary>
        public static string UpperA(ref string c) { c = c.ToUpper(); return c; }

        #region Regex - Method
        /// <summary>
        /// Parses the number at the start of a string. Null or empty gives integer 0; "+INF" and
        /// "-INF" in any letter case give the infinities; text with no number at its start gives 0.
        /// </summary>
        public static __Usual Val(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }
            else if (string.Compare(str, "+INF", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return double.PositiveInfinity;
            }
            else if (string.Compare(str, "-INF", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return double.NegativeInfinity;
            }
            else
            {
                // The pattern is built once and cached in _ValRegex, so it keeps the decimal
                // separator set at the first call; when that separator is not '.', the pattern
                // accepts either it or '.'.
                if (_ValRegex == null)
                {
                    string cDecSep = ((char)SetDecimalSep()).ToString(); //"."
                    if (cDecSep != ".")
                    {
                        cDecSep = $"[{Regex.Escape(cDecSep)}{Regex.Escape(".")}]";
                    }
                    else
                    {
                        cDecSep = Regex.Escape(".");
                    }
                    // After optional leading white space the alternatives are tried in order: 0x
                    // with 1 to 8 hex digits, 0b with 1 to 32 binary digits, a decimal that needs
                    // a separator and may carry an exponent, then a plain integer. Only the start
                    // is anchored, so "12abc" gives 12, and for "5e3" the integer branch matches 5
                    // and the exponent is not applied.
                    string cPattern = @"^\s*(?:(?<hex>0x[0-9a-f]{1,8})|(0b(?<bin>[01]{1,32}))|(?<dec>[-+]?(?:\d+" + cDecSep + @"\d*|" + cDecSep + @"\d+)(?:e[-+]?\d+)?)|((?<int>[-+]?[0-9]+)(?:e[-+]?\d)?))";
                    _ValRegex = new Regex(cPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                }

                var m = _ValRegex.Match(str);
                if (m.Success)
                {
                    // Integers that overflow Int32 are parsed as double instead, so "3000000000"
                    // still gives its value.
                    if (m.Groups["int"].Success)
                    {
                        str = m.Groups["int"].Value;
                        try
                        {
                            return Convert.ToInt32(str);
                        }
                        catch (OverflowException)
                        {
                            return double.Parse(str);
                        }
                    }
                    else if (m.Groups["dec"].Success)
                    {
                        // Groups[0] is the whole match, leading white space and exponent included;
                        // double.Parse with the invariant culture accepts the leading white space.
                        str = m.Groups[0].Value;
                        // The matched text is read with the invariant culture, so the set
                        // separator is first turned into a '.'.
                        if ((SetDecimalSep() != '.') && (str.IndexOf((char)SetDecimalSep()) > -1))
                        {
                            str = str.Replace((char)SetDecimalSep(), '.');
                        }
                        return double.Parse(str, CultureInfo.InvariantCulture);
                    }
                    else if (m.Groups["hex"].Success)
                    {
                        str = m.Groups["hex"].Value;
                        // Convert.ToUInt32 with base 16 accepts the 0x prefix, so "0x1F" gives 31.
                        return Convert.ToUInt32(str, 16);
                    }
                    else
                    {
                        str = m.Groups["bin"].Value;
                        // Only the digits after 0b are converted, so "0b101" gives 5.
                        return Convert.ToUInt32(str, 2);
                    }
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion
    }
}
