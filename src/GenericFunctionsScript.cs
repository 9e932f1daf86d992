using System;

public static class GenericFunctionsScript
{
    /// <summary>
    /// Groups the digits by three: 1234567 with "." gives "1.234.567", -1234 gives "-1.234".
    /// </summary>
    public static string AddSeparatorInInt(int value, string separator)
    {
        string digits = Math.Abs((long)value).ToString();
        for (int i = digits.Length - 3; i > 0; i -= 3)
            digits = digits.Insert(i, separator);
        return value < 0 ? "-" + digits : digits;
    }
}
