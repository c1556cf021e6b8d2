/// <summary>
/// Shortens large numbers for the coin displays: 1500 shows as 1.5K, 2000000 as 2M.
/// </summary>
public static class AbbrevationUtility
{
    static readonly int[] limits = { 1000000000, 1000000, 1000 };
    static readonly string[] suffixes = { "B", "M", "K" };

    public static string AbbreviateNumber(int number)
    {
        for (int i = 0; i < limits.Length; i++)
        {
            if (System.Math.Abs(number) >= limits[i])
            {
                // One decimal, cut rather than rounded, so the display never shows more than is held.
                double shortened = System.Math.Truncate(number * 10.0 / limits[i]) / 10.0;
                return shortened.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + suffixes[i];
            }
        }
        return number.ToString();
    }
}
