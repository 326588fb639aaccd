/*
 * String helpers for table-driven text. They split delimited values into string, int and float
 * arrays, cut text between markers, and build rich-text color tags. They also classify and filter
 * characters, fit text to a pixel width, and turn table values into clock strings or weighted
 * random picks. All methods are static and keep no state beyond the delimiter constants.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class StringUtils {

	public static readonly char Tag0 = ';' , Tag1 = ',' , Tag2 = '|';

	/// <summary>
	/// These are verbatim strings: each is a backslash followed by a letter, as written in raw
	/// text. FormateText turns them into a real tab and a real newline.
	/// </summary>
	public static readonly string tTag = @"\t" , nTag = @"\n";

    public StringUtils() {
		
	}

	/// <summary>
	/// Returns the trimmed text. A null value throws on Trim, and whitespace-only input becomes
	/// string.Empty.
	/// </summary>
	public static string CheckValue(string value) {
		string result = value.Trim();
		return string.IsNullOrEmpty(result) ? string.Empty : result;
	}

	/// <summary>
	/// Whitespace-only input gives a one-element array holding an empty string, not an empty array.
	/// </summary>
	public static string[] CheckGroupValue(string value , char splitChar) {
		string result = value.Trim();
		return string.IsNullOrEmpty(result) ? new String[] { string.Empty } : result.Split(splitChar);
	}

	/// <summary>
	/// Each channel is scaled to 0-255, truncated, written as lowercase hex and padded to two
	/// digits; alpha is ignored. For color (1, 0.5, 0): 255 gives ff, 127.5 truncates to 127 and
	/// gives 7f, and 0 pads to 00, so the result is &lt;color=#ff7f00&gt;text&lt;/color&gt;.
	/// </summary>
	public static string ChangeTextColor(string context, Color color) {
		string red = SysConvert((int)(color.r * 255), 16);
		string green = SysConvert((int)(color.g * 255), 16);
		string blue = SysConvert((int)(color.b * 255), 16);
		
		red = CheckString(red);
		green = CheckString(green);
		blue = CheckString(blue);
		
		return "<color=#" + red + green + blue + ">" + context + "</color>";
	}
	
	public static string CheckString(string context) {
        char[] list = context.ToCharArray();
        return list.Length == 1 ? "0" + context : context;
	}

	public static string SysConvert(int value , int toBase) {
		return Convert.ToString(value, toBase);
	}

	/// <summary>
	/// 替换字符串中的标记
	/// </summary>
	public static string ReplaceStr(string original , string replaceChar , string replaced) {
		if (original.Contains(replaceChar)) {
			return original.Replace(replaceChar , replaced);
		}
		return original;
	}

	/// <summary>
	/// 格式化替换字符串中的特殊标签
	/// </summary>
	public static string FormateText(string original) {
		original = StringUtils.ReplaceStr(original , tTag , "\t");
		original = StringUtils.ReplaceStr(original , nTag , "\n");
		return original;
	}

	/// <summary>
	/// Reads the number after the first tag. It needs a first five-character window that parses as
	/// an int, then widens the window one character at a time while it still parses. For id=123456x
	/// with tag id=, 12345 and 123456 parse and 123456x fails, so 123456 is returned. Fewer than
	/// five characters left or a failing first window gives the empty string.
	/// </summary>
	public static string SubStrings(string original , string tag) {
        String parm = String.Empty;
        
		int subLength = 5;
		
		int startIndex = original.IndexOf(tag) + tag.Length;
        
		String substr = String.Empty;
		try {
            substr = original.Substring(startIndex, subLength);	
		}
		catch {
			substr = String.Empty;
		}
        
		int num = 0;
		bool isConti = true;
		while(isConti) {
			// int.TryParse also accepts a leading sign and surrounding whitespace. Growth stops
			// once the value passes the int range.
			if(int.TryParse(substr , out num)) {
				parm = substr;
				
				subLength ++;
				
				try {
					substr = original.Substring(startIndex, subLength);
				}
				catch {
					isConti = false;
				}
			}
			else {
                isConti = false;
			}
		}
		
		return parm;
	}
	
	public static string SubString(string original, string startTag , string endTag) {
		return SubString(original, startTag, endTag , false);
	}
	
	/// <param name="isSame"> 是否是一样的字符,如果是一样的字符  则是使用LastIndexOf</param>
	public static string SubString(string original, string startTag , string endTag , bool isSame) {
		if(string.IsNullOrEmpty(original)) return original;

		if(!original.Contains(startTag) || !original.Contains(endTag)) {
			return original;
		}
		
		// When both tags are the same string, the first endTag would be the start tag itself, so
		// isSame takes the last one and #a# gives a. The endTag found must not come before the end
		// of startTag, or Substring gets a negative length and throws.
		int startIndex = original.IndexOf(startTag) + startTag.Length;
		int endIndex = 0;
		
		if(!isSame) {
			endIndex = original.IndexOf(endTag);
		}
		else {
			endIndex = original.LastIndexOf(endTag);
		}
		
		int length = endIndex - startIndex;
		return original.Substring(startIndex , length);
	}

	/// <summary>
	/// 截取指定符号之后的的字符 如：截取"#"后的字符 返回值中不包含分割符
	/// </summary>
	public static string SubString(string original, string sign, int length) {
		if(string.IsNullOrEmpty(original) || !original.Contains(sign)) {
			Print.LogWarning("Please check your strings");
			return original;
		}

		int index = original.IndexOf(sign)+sign.Length;
		// A length of 0 means everything after the sign, so abc#12 with # gives 12.
		if(length == 0) {
			length = original.Length - index;
		}
		return original.Substring(index , length);
	}

	/// <summary>
	/// 返回某个指定字符串之前的字符串
	/// </summary>
	public static string GetFrontTagString(string original , string sign) {
		if(!original.Contains(sign)) {
			return original;
		}
		int index = original.IndexOf(sign);
		return original.Substring(0, index);
	}

	/// <summary>
	/// 返回某个指定字符串之后的字符串
	/// </summary>
	public static string GetEndTagString(string original , string sign) {
		// Only one character past the start of the first sign is skipped, so a longer sign leaves
		// its remaining characters in the result. A missing sign gives index 0 and the whole
		// string, and a sign at the end gives the empty string.
		int index = original.IndexOf(sign) + 1;
		int length = original.Length;
		if(index >= length) {
			length = 0;
		}
		else {
			length -= index;
		}
		return original.Substring(index , length);
	}

	/// <summary>
	/// 将指定两个指定字符中间的字符串替换成另外一个字符
	/// </summary>
	public static string ReplaceTagString(string original , string startTag , string endTag , string replaceStr) {
		// Keeps the text before the first startTag and after the first endTag and puts replaceStr
		// between them, dropping both tags. For example, x[old]y with [ and ] and new gives xnewy.
		StringBuilder builder = new StringBuilder();
		builder.Append(GetFrontTagString(original , startTag));
		builder.Append(replaceStr);
		string subBack = GetEndTagString(original , endTag);
		builder.Append(subBack);
		return builder.ToString();		
	}
                       
    public static string[] SpliteString(string original , char[] tag) {
        return original.Split(tag);
    }

	public static string[] SpliteString(string original , char tag) {
		return original.Trim().Split(tag);
	}

	/// <summary>
	/// Both levels are trimmed, so 1,2; 3,4 split on ; and then , gives [[1,2],[3,4]].
	/// </summary>
	public static string[][] SpliteString(string original , char tag , char tag0) {
        string[] splits = SpliteString(original, tag);
        string[][] array = new string[splits.Length][];
        for (int i = 0; i < array.Length; i++) {
            string[] values = SpliteString(splits[i], tag0);
            array[i] = new string[values.Length];
            for (int k = 0; k < values.Length; k++) {
                array[i][k] = values[k];
            }
        }
        return array;
    }

	public static int[] SpliteInt(string original , char tag) {
		string[] strs = SpliteString(original, tag);
		
		int[] result = new int[strs.Length];
		for(int i = 0 ; i < result.Length ; i ++) {
			// An entry that does not parse stays 0, so 1,x,3 gives [1,0,3].
			int.TryParse(strs[i] , out result[i]);
		}
		
		return result;
	}

	public static int[][] SpliteInt(string original , char tag , char tag0) {
		string[] splits = SpliteString(original, tag);
		int[][] array = new int[splits.Length][];
		for (int i = 0; i < array.Length; i++) {
			int[] values = SpliteInt(splits[i], tag0);
			array[i] = new int[values.Length];
			for (int k = 0; k < values.Length; k ++) {
				array[i][k] = values[k];
			}
		}
		return array;
	}
	
	public static float[] SpliteFloat(string original , char tag) {
		// Null or empty input returns null rather than an empty array. The invariant culture fixes
		// the decimal point as a dot, and a failed entry is logged and left as 0.
		if(string.IsNullOrEmpty(original)) return null;
		
		string[] strs = SpliteString(original, tag);
		
		float[] result = new float[strs.Length];
		for(int i = 0 ; i < result.Length ; i ++) {
			if(!float.TryParse(strs[i] , System.Globalization.NumberStyles.Float , System.Globalization.CultureInfo.InvariantCulture , out result[i])) {
				Print.LogError("text = " + strs[i]);
			}
		}
		
		return result;
	}

	public static bool IsInt(string value) {
		int val = 0;
		if(int.TryParse(value , out val)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Keeps what follows the first #Y, then what follows the first space, so #Yfoo bar gives foo
	/// bar and then bar.
	/// </summary>
	public static void FormateString(ref string message) {		
		if(message.Contains("#Y")) {
			message = SubString(message , "#Y" , 0);
		}
		if(message.Contains(" ")) {
			message = SubString(message , " " , 0);
		}
	}

	/// <summary>
	/// Classifies one UTF-16 unit by fixed ranges. CJK 0x4E00-0x9FBB is CHINESE. Printable ASCII
	/// and the fullwidth block 0xFF00-0xFFEF split into NUM, LETTER or DELIMITER. In 0xA1-0xFF,
	/// 0xC0 and up is LETTER. Everything else, including space, control characters and surrogates,
	/// is OTHER, and NONE is never returned.
	/// </summary>
	public static CharType CheckType(char c) {
		CharType type = CharType.NONE;
		if(c >= 0x4e00  &&  c <= 0x9fbb)
		{
			type = CharType.CHINESE;
		}
		else if(c >= '!'  &&  c <= '~')
		{
			if(c >= '0'  &&  c <= '9')
			{
				type = CharType.NUM;
			}
			else if(c >= 'A'  &&  c <= 'Z'  ||  c >= 'a'  &&  c <= 'z')
			{
				type = CharType.LETTER;
			}
			else
			{
				type = CharType.DELIMITER;
			}
		}
		else if(c >= 0xff00  &&  c <= 0xffef)
		{
			if(c >= 0xff21  &&  c <= 0xff3a ||  c >= 0xff41  &&  c <= 0xff5a)
			{
				type = CharType.LETTER;
			}
			else if(c >= 0xff10  &&  c <= 0xff19)
			{
				type = CharType.NUM;
			}
			else
			{
				type = CharType.DELIMITER;
			}
		}
		else if(c >= 0xa1  &&  c <= 0xff)
		{
			if(c >= 0xc0  &&  c <= 0xff)
			{
				type = CharType.LETTER;
			}
			else
			{
				type = CharType.DELIMITER;
			}
		}
		else
		{
			type = CharType.OTHER;
		}
		
		return type;
	}


    /// <summary>
    /// Like CheckType, except fullwidth letters split into CAPITALLETTER and LITTLELETTER; ASCII
    /// letters stay LETTER.
    /// </summary>
    public static CharType CheckDetailType(char c) {
        CharType type = CharType.NONE;
        if (c >= 0x4e00 && c <= 0x9fbb) {
            type = CharType.CHINESE;
        } else if (c >= 0xff00 && c <= 0xffef) {
            if (c >= 0xff21 && c <= 0xff3a) {
                type = CharType.CAPITALLETTER;
            } else if (c >= 0xff41 && c <= 0xff5a) {
                type = CharType.LITTLELETTER;
            } else if (c >= 0xff10 && c <= 0xff19) {
                type = CharType.NUM;
            }
            else {
                type = CharType.DELIMITER;
            }
        }
        else if (c >= '!' && c <= '~') {
            if (c >= '0' && c <= '9') {
                type = CharType.NUM;
            } else if (c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z') {
                type = CharType.LETTER;
            }
            else {
                type = CharType.DELIMITER;
            }
        } else if (c >= 0xa1 && c <= 0xff) {
            if (c >= 0xc0 && c <= 0xff) {
                type = CharType.LETTER;
            }
            else {
                type = CharType.DELIMITER;
            }
        }else {
            type = CharType.OTHER;
        }

        return type;
    }

    /// <summary>
    /// 过滤掉 emoji 表情的字符
    /// </summary>
    public static string FilterEmoji(string _text) {
        // \p{Cs} matches surrogate code units, so every character outside the Basic Multilingual
        // Plane, many emoji among them, is removed.
        string removeString = @"\p{Cs}";
        return System.Text.RegularExpressions.Regex.Replace(_text, removeString, string.Empty);
    }

    /// <summary>
    /// 过滤掉无效和屏蔽字符   
    /// </summary>
    public static string FilterInvalidChars(string text) {
        char[] chars = text.Trim().ToCharArray();

        int length = chars.Length;

        if (length > 9999) {
            length = 9999;
        }

        string finalString = string.Empty;
         
        for (int i = 0; i < length; i++) {
            char ch = chars[i];

            // A space is forced to DELIMITER because CheckType puts it in OTHER, so inner spaces
            // survive the filter.
            CharType type = ch == Convert.ToChar(" ") ? CharType.DELIMITER: CheckType(ch);

            if (type == CharType.NONE || type == CharType.OTHER) {
                continue;
            } else {
                finalString += ch.ToString();
            }
        }
        return finalString;
    }
    /// <summary>
    /// 根据指定像素长度截取字符串
    /// </summary>
    /// <param name="mText"> 文本框 </param>
    /// <param name="mString"> 指定字符串 </param>
    /// <param name="pixel"> 约束像素长度 </param>
    public static string SubStringByPixel(Text mText ,string mString , int pixel) {
        // Leaves mText.text holding the last string measured, so the caller's text field changes
        // as a side effect.
        mText.text = mString;

        float range = mText.preferredWidth;

        if (range <= pixel) {
            return mString;
        }

        string _mStr = string.Empty;

        char[] Chars = mString.ToCharArray();

        // Starting at 0 means the first character is kept even if it alone is wider than pixel.
        int lastFitIndex = 0;

        for (int i = 0; i < Chars.Length;i++ ) {
            _mStr += Chars[i].ToString();
            mText.text = _mStr;
            float _range = mText.preferredWidth;
            if (_range > pixel) {
                break;
            }
            lastFitIndex = i;
        }
        return mString.Substring(0, lastFitIndex + 1);
    }

	/// <summary>
	///  例:709 转为 07:09
	/// </summary>
	public static string ParseTbTime(int value) {
		// For the hhmm value 2359 this gives 23:59. Values are not checked, so 775 gives 07:75.
		int hours = value / 100;
		int minutes = value % 100;
		
		return string.Format("{0:D2}:{1:D2}" , hours , minutes);
	}
	
	/// <summary>
	///  例:709 转为 07:09
	/// </summary>
	public static string ParseTbTime(int from , int to) {
		return ParseTbTime(from) + "~" + ParseTbTime(to);
	}
	
	/// <summary>
	/// 比如获取到字符串如果是从第几个字符开始都是\0就获取到该位置
	/// </summary>
	/// <returns>The zero.</returns>
	/// <param name="text">Text.</param>
	public static string TrimZero(string text) {
		int index = text.IndexOf('\0');
		if(index >= 0) {
			text = text.Substring(0 ,index);
		}
		return text;
	}

	/// <summary>
	/// 从字符串末尾清楚无效字符  如果字符串时Hello\0 转化后是Hello
	/// </summary>
	/// <returns>The string end.</returns>
	/// <param name="strVal">String...</param>
	public static string ClearStringEnd(string strVal)
	{
		// Gives the same result as TrimZero, reached by scanning for the first char equal to zero.
		char[] list = strVal.ToCharArray();
		int index = -1;

		for(int i = 0; i < list.Length; i++)
		{
			if(list[i] == 0)
			{
				index = i;
				break;
			}
		}
		if(index != -1)
		{
			strVal = strVal.Substring(0, index);
		}
		return strVal;
	}

	public static int RandomValues(string percentValues , string emoValues , char split){
		int getValueIndex = Utility.RandomByTheWeight(percentValues , emoValues , split);
		// A -1 from RandomByTheWeight is passed on. Otherwise the picked emoValues entry is
		// parsed, and an entry that is not an int also gives -1.
		if(getValueIndex != -1){
			int outValue = 0;
			if(int.TryParse(emoValues.Split(split)[getValueIndex] , out outValue))
				return outValue;
			else 
				return -1;
		}
		else
			return -1;
	}
	
	public static float RandomValuesfloat(string percentValues , string emoValues , char split){
		int getValueIndex = Utility.RandomByTheWeight(percentValues , emoValues , split);
		if(getValueIndex != -1){
			float outValue = 0;
			if(float.TryParse(emoValues.Split(split)[getValueIndex] , System.Globalization.NumberStyles.Float , System.Globalization.CultureInfo.InvariantCulture , out outValue))
				return outValue;
			else return -1;
		}
		else
		{
			return -1f;
		}
	}

	public static int RandomValues(string percentValues , string emoValues , char split,out int randomIndex)
	{
		// The picked index is handed back so a caller can read the matching entry of a parallel
		// list.
		randomIndex = Utility.RandomByTheWeight(percentValues , emoValues , split);
		if(randomIndex != -1){
			int outValue = 0;
			if(int.TryParse(emoValues.Split(split)[randomIndex] , out outValue))
				return outValue;
			else 
				return -1;
		}
		else
			return -1;
	}
	/// <summary>
	/// 随机个数并且返回 一个表情 和 互斥组
	/// </summary>
	public static void RamdomValuesPhiz(string _percentArray , string _exclusiveArray , string _ValuesArray , int ArrayIndex,out int exclusive , out int phizId){
			// Uses the smallest of the three group counts. An ArrayIndex past the end is clamped
			// to the last group. One weighted pick chooses both exclusive and phizId.
			int groupCount = 0;
			// Groups are split on Tag0 and entries inside a group on Tag1, so 50,50;100 holds two
			// groups.
			string[] _presentArroy = SpliteString(_percentArray , Tag0);
			string[] _exclusiveArroy = SpliteString(_exclusiveArray , Tag0);
			string[] _ValuesArroy = SpliteString(_ValuesArray , Tag0);
			if(_presentArroy != null){groupCount = _presentArroy.Length;}
			if(_exclusiveArroy != null) {groupCount = groupCount > _exclusiveArroy.Length ? _exclusiveArroy.Length : groupCount;}
			if(_ValuesArroy != null) {groupCount = groupCount > _ValuesArroy.Length ? _ValuesArroy.Length : groupCount;}
			// ArrayIndex must not be negative; only the upper end is clamped.
			if(ArrayIndex >= groupCount){ArrayIndex = groupCount - 1;}
			if(groupCount != 0)
			{
				int pick;
				exclusive = RandomValues(_presentArroy[ArrayIndex] , _exclusiveArroy[ArrayIndex] , Tag1 , out pick);
				string[] phizIds = _ValuesArroy[ArrayIndex].Split(Tag1);
				// The pick among the percent and exclusive entries is reused in the values group,
				// so values 10,20 with pick 1 give phizId 20. A failed pick, an index past the
				// group or an unparsable entry gives -1.
				phizId = pick != -1 && pick < phizIds.Length && int.TryParse(phizIds[pick] , out phizId) ? phizId : -1;
			}
			else
			{
				exclusive = 0;
				phizId = 0;
				Print.LogError("Data is Err ");
			}
	}

} // class
