/*
 * Input validator that formats digits as a phone number like (555) 123-4567. It appends each digit
 * at the end of the text whatever the caret position, and it adds the parentheses, space and dash
 * itself. Non-digits return the null char.
 */
using System;
using UnityEngine;

namespace TMPro
{
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            if (ch < '0' || ch > '9') return (char)0;

            int length = text.Length;
            // The loop walks every length from 0 up to the current one. Each case overwrites pos,
            // but only the case equal to the current length changes the text, so the caret ends
            // where that case puts it. Example: "(555" has length 4, so case 4 appends ") " plus
            // the digit and the caret ends at 7.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == length)
                            text = "(" + ch.ToString();
                        pos = 2; continue;
                    case 1:
                        if (i == length)
                            text += ch.ToString();
                        pos = 2; continue;
                    case 2:
                        if (i == length)
                            text += ch.ToString();
                        pos = 3; continue;
                    case 3:
                        if (i == length)
                            text += ch.ToString() + ") ";
                        pos = 6; continue;
                    case 4:
                        if (i == length)
                            text += ") " + ch.ToString();
                        pos = 7; continue;
                    case 5:
                        if (i == length)
                            text += " " + ch.ToString();
                        pos = 7; continue;
                    case 6:
                        if (i == length)
                            text += ch.ToString();
                        pos = 7; continue;
                    case 7:
                        if (i == length)
                            text += ch.ToString();
                        pos = 8; continue;
                    case 8:
                        if (i == length)
                            text += ch.ToString() + "-";
                        pos = 10; continue;
                    case 9:
                        if (i == length)
                            text += "-" + ch.ToString();
                        pos = 11; continue;
                    case 10:
                        if (i == length)
                            text += ch.ToString();
                        pos = 11; continue;
                    case 11:
                        if (i == length)
                            text += ch.ToString();
                        pos = 12; continue;
                    case 12:
                        if (i == length)
                            text += ch.ToString();
                        pos = 13; continue;
                    case 13:
                        if (i == length)
                            text += ch.ToString();
                        pos = 14; continue;
                }
            }
            // At 14 characters or more, as in "(555) 123-4567", no case matches the length, so
            // nothing is appended, the caret stays at 14, and the digit is still returned.
            return ch;
        }
    }
}
