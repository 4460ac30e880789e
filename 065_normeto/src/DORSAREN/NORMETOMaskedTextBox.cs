/*
 * Compares a MaskedTextBox's Text with a value. When the mask is incomplete and the value is
 * empty, the expected empty form is built from the mask instead. Digits and letters become spaces,
 * literals are kept, and everything after the last literal is cut off.
 */
using System;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace DORSAREN
{
    public class NORMETOMaskedTextBox
    {
        public static bool textEquals(MaskedTextBox maskedTextBox, string otherValue)
        {
            if (maskedTextBox == null) return false;
            else if (maskedTextBox.MaskCompleted || !String.IsNullOrEmpty(otherValue))  return String.Equals(maskedTextBox.Text, otherValue);
            else
            {
                //Removes any spaces placed in the mask that follow a non space character
                string maskedValue = String.Empty;

                if (!String.IsNullOrEmpty(maskedTextBox.Mask))
                {
                    char[] tmpArray = maskedTextBox.Mask.ToCharArray();

                    //replace any digits or letters with spaces
                    for (int x = 0; x < tmpArray.Length; x++)
                    {
                        if (Char.IsDigit(tmpArray[x]) || Char.IsLetter(tmpArray[x])) tmpArray[x] = ' '; //replace any digit in the mask so we can delete insignificant spaces
                    }

                    int pos_LastCharInMask = -1;

                    // Searches backwards for the last literal, meaning any character that is not a
                    // letter, digit or whitespace.
                    for (int x = maskedTextBox.Mask.Length - 1; x >= 0; x--)
                    {
                        if (!Char.IsDigit(maskedTextBox.Mask[x]) && !Char.IsLetter(maskedTextBox.Mask[x]) && !Char.IsWhiteSpace(maskedTextBox.Mask[x]))
                        {
                            pos_LastCharInMask = x;
                            break;
                        }
                    }

                    foreach (Char c in tmpArray) maskedValue += c.ToString();


                    // Example: the mask "(999) 000-0000" becomes "(   )    -    ", and cutting
                    // after the '-' at index 9 gives "(   )    -". A mask with no literal, such as
                    // "00000", gives an empty string.
                    if (pos_LastCharInMask > -1 && pos_LastCharInMask < maskedTextBox.Mask.Length - 1)
                    {
                        maskedValue = maskedValue.Substring(0, pos_LastCharInMask + 1);
                    }
                    else if (pos_LastCharInMask == -1)
                    {
                        maskedValue = String.Empty;
                    }
                }
                

                return String.Equals(maskedValue, maskedTextBox.Text);
            }
        }
    }
}
