using System.Globalization;

/// <summary>
/// Turns config table cells into numbers; an empty or unparsable cell gives 0.
/// </summary>
public class NgConvert
{
    public static int ToInt(string value)
    {
        int result;
        if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        return 0;
    }

    public static float ToFloat(string value)
    {
        float result;
        if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        return 0f;
    }
}
