/*
 * Drives two TextMeshPro input validators through Validate(ref text, ref pos, ch), which edits the
 * text and caret in place and returns the accepted character, or (char)0 when the character is
 * refused and nothing changes.
 */
using TMPro;
using Xunit;

public class InputValidatorTests
{
    [Fact]
    public void TheDigitValidatorLetsOnlyDigitsInAndThePhoneValidatorFormatsTheDigitsTypedAsAPhoneNumber()
    {
        var digits = new TMP_DigitValidator();
        string text = "12";
        int pos = 2;
        Assert.Equal(('3', 3), (digits.Validate(ref text, ref pos, '3'), pos));
        Assert.Equal(((char)0, 3), (digits.Validate(ref text, ref pos, 'a'), pos));
        Assert.Equal("123", text);

        var phone = new TMP_PhoneNumberValidator();
        (text, pos) = ("", 0);
        foreach (char c in "123") phone.Validate(ref text, ref pos, c);
        // Three digits already make the bracketed area code plus its trailing space, so the caret
        // sits at 6, after that space.
        Assert.Equal(("(123) ", 6), (text, pos));
        Assert.Equal((char)0, phone.Validate(ref text, ref pos, 'a'));
        Assert.Equal(("(123) ", 6), (text, pos));
        foreach (char c in "4567890") phone.Validate(ref text, ref pos, c);
        Assert.Equal(("(123) 456-7890", 14), (text, pos));
    }
}
