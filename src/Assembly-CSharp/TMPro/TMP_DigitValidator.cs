/*
 * Accepts only the digits 0-9, inserting each at the caret and advancing it; any other character
 * returns the null char.
 */
using System;

namespace TMPro
{
    [Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                text = text.Insert(pos, ch.ToString());
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }
}
