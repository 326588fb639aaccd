/*
 * Draws random integers in the half-open range [MinNum, MaxNum), either distinct (a partial
 * Fisher–Yates shuffle using Unity's generator) or possibly repeated (a time-seeded digit-mixing
 * generator). The file also holds small numeric helpers: a byte-order check, an integer pattern
 * test, x^y in mantissa/exponent text form, and binomial coefficients. GetRandom seeds itself
 * through Rand the first time it sees seed at zero. Each call to GetRandom also moves the shared
 * ChangeNum, so later calls depend on how many came before.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class Air_Mathf
{
    /// <summary>
    /// Raised by 3 on every GetRandom call so that calls made in the same frame, with the same
    /// Time.time, still mix to different digits.
    /// </summary>
    private static int ChangeNum = 5642385;
    private static long seed;

    /// <summary>
    /// Returns up to randomNum distinct values from [MinNum, MaxNum), with MaxNum excluded.
    /// Example: MinNum 3 and MaxNum 7 give the pool {3,4,5,6}; with randomNum 2, positions 0 and 1
    /// are each swapped with a random later slot and the first two are returned.
    /// </summary>
    public static int[] GetNoRepeatRandoms(int randomNum,int MinNum,int MaxNum)
    {
        int temp, j;
        int[] pool = new int[MaxNum - MinNum];
        j = 0;
        for(temp = MinNum;temp < MaxNum;temp++)
        {
            pool[j] = temp;
            j++;
        }
        // Asking for more values than the range holds is capped, and the whole shuffled pool comes
        // back.
        randomNum = Mathf.Min(randomNum, MaxNum - MinNum);
        for (temp = 0; temp < randomNum; temp++)
        {
            // Range's upper bound is exclusive, so each slot swaps only with itself or a later,
            // not yet chosen, slot.
            j = UnityEngine.Random.Range(temp, pool.Length);
            int tempSwitch = pool[temp];
            pool[temp] = pool[j];
            pool[j] = tempSwitch;
        }
        if(randomNum == pool.Length)
        {
            return pool;
        }
        else
        {
            int[] endArray = new int[randomNum];
            for (temp = 0; temp < randomNum; temp++)
            {
                endArray[temp] = pool[temp];
            }
            return endArray;
        }
    }

    public static int[] GetRepeatRandoms(int randomNum, int MinNum, int MaxNum)
    {
        // The count is capped at the range size even though values here may repeat.
        randomNum = Mathf.Min(randomNum, MaxNum - MinNum);
        int[] result = new int[randomNum];
        for(int i = 0; i < randomNum;i++)
        {
            result[i] = GetRandom(MinNum, MaxNum);
        }
        return result;
    }

    /// <summary> 
    /// 取随机数的方法 
    /// </summary> 
    /// <param name="minValue">随机数值的下限</param> 
    /// <param name="maxValue">随机数值的上限</param> 
    public static int GetRandom(int minValue, int maxValue)
    {
        // The seed is built lazily from the clock on first use.
        if (seed == 0) Rand();
        // Negative bounds or min > max give -1 rather than an exception.
        if (minValue < 0 || maxValue < 0 || minValue > maxValue)
        {
            return -1;
        }
        ChangeNum += 3;
        long tick = seed;
        tick = tick * ChangeNum + ((long)(Time.time * ChangeNum));
        string nums = tick.ToString();
        // Keeps the middle third of the digits. Example: a 12-digit tick gives cutNum 4, so digits
        // 4 to 7 survive as the new value.
        int cutNum = nums.Length / 3;
        string rand = string.Empty;
        for (int i = cutNum; i < nums.Length - cutNum; i++)
        {
            rand += nums[i];
        }
        tick = Int64.Parse(rand);
        // The span is at least 1, so min == max returns min; otherwise the result falls in [min,
        // max).
        return (int)(tick % Math.Max(maxValue - minValue, 1) + minValue);
    }

    public static void Rand()
    {
        // The date and time parts are joined without zero padding. For example, day 5, 9:07:03.020
        // gives "5973" + "20", which is parsed as 597320.
        string temp = System.DateTime.Now.Day.ToString();
        temp += System.DateTime.Now.Hour.ToString();
        temp += System.DateTime.Now.Minute.ToString();
        temp += System.DateTime.Now.Second.ToString();
        temp += System.DateTime.Now.Millisecond.ToString();
        seed = Int64.Parse(temp);
    }

    /// <summary>
    /// Writes each element followed by " * " as a single error-level log line.
    /// </summary>
    static void print(int[] A)
    {
        string rs = string.Empty;
        for (int i = 0; i < A.Length; i++)
        {
            rs += A[i] + " * ";
        }
        Print.LogError(rs);
    }

    public static bool IsBigEndian()
    {
        int key = 1;
        byte[] KeyV = TypeConvert.StructureToPtr(key);//调用TypeConvert类StructureToPtr方法将key转为Ptr类型存入数组KeyV[i]中
        // Reports big-endian when the first byte produced for the int 1 is not 1.
        return !(KeyV[0] == key);
    }

    public static bool IsInt(string value)//判断字符串是否为整数
    {
        // The sign and the digits are both optional, so "", "+" and "-" also match.
        return Regex.IsMatch(value, @"^[+-]?\d*$");
    }
    ///<summary>
    ///对数转换
    ///</summary>
    public string XpowerY(int x, int y)
    {
        //数值为x^y   log10(x^y)=ylog10(x)   ylog10(x)=整数部分+小数部分   注：10^小数部分为数的十位数值，1-10
        float result = Mathf.Log10(x);//求以10为底的对数
        float temp1 = result * y;//求x^y的对数值（再以10为底的对数）

        // The cast truncates toward zero. Example: x 2, y 10 gives 3.0103, so the exponent is 3
        // and 10^0.0103 ≈ 1.024, which returns "1.024+e3".
        int sum1 = (int)(temp1);
        float temp2 = (temp1 - sum1);//对数值取整数部分和小数部分
        return Mathf.Pow(10, temp2).ToString() + "+e" + sum1.ToString();
    }


    /// <summary>
    /// 组合
    /// </summary>
    public static ulong Combination_n_m(int n, int m)
    {
        // m == 0 skips the loop and returns 1. Example C(5,2): 1*5/1 = 5, then 5*4/2 = 10.
        if (m > n)
            return 0;

        ulong multi = 1;
        // Dividing at each step keeps the product small and exact: after step i it is C(n, i + 1).
        for (int i = 0; i < m; i++)
            multi = multi * ((ulong)n - (ulong)i) / ((ulong)i + 1);

        // Every result is logged at error level.
        Print.LogError("s = " + multi);
        return multi;
    }
}
