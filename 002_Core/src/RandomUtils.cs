/*
 * Lazily creates one shared System.Random. getRandom returns a value from down inclusive up to up
 * exclusive.
 */
using System;

public class RandomUtils
{
    private static Random random = null;

    public RandomUtils()
    {
    }

    private static Random GetRandomInstance()
    {
        if (random == null)
            random = new Random();
        return random;
    }

    public static int getRandom(int down, int up)
    {
        return GetRandomInstance().Next(down, up);
    }
}
