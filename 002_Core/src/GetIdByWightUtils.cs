public class GetIdByWightUtils
{
    public GetIdByWightUtils()
	{
	}

    /// <summary>
    /// Both strings must list the same number of entries, otherwise -1 is returned. A roll in [0,
    /// total) walks the weights, so weights 30,70 with ids 5,9 return 5 for rolls 0–29 and 9 for
    /// rolls 30–99.
    /// </summary>
    public static int GetIdByWight(string percents, string ids)
    {
        int[] wight = StringUtils.SpliteInt(percents, StringUtils.Tag2);
        int[] id = StringUtils.SpliteInt(ids, StringUtils.Tag2);

        if (wight.Length != id.Length)
        {
            Print.LogError("GetIdByWight-Error:   percents:" + percents + "   ids:" + ids);
            return -1;
        }

        int wightTotal = 0;
        foreach (int w in wight)
        {
            wightTotal = wightTotal + w;
        }

        int roll = RandomUtils.getRandom(0, wightTotal);
        for (int i = 0; i < wight.Length; i++)
        {
            roll = roll - wight[i];
            if (roll < 0)
                return id[i];
        }

        // Reached only when the weights sum to zero or less.
        return -1;
    }

    /// <summary>
    /// An exclusive value of 1 always yields id 0 without rolling.
    /// </summary>
    public static int GetPhizIdByWight(int phiz_exclusive, string phiz_percent, string phiz_id)
    {
        if (phiz_exclusive == 1)
        {
            return 0;
        }
        return GetIdByWight(phiz_percent, phiz_id);
    }
}
