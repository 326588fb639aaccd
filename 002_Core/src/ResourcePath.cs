/*
 * Holds the shared folder-name constants and the path-joining helper that RTexture and Resource
 * inherit to build load keys. Fullname turns backslashes into forward slashes and leaves exactly
 * one slash at the join when either side has one or neither does.
 */
using System.Text;

public class ResourcePath {
	
	public static readonly string kCharacter = "character";
	public static readonly string kSound = "sound";
	public static readonly string kPlayerPath = "Player";
	public static readonly string kMonsterPath = "Monster";
	public static readonly string kAnimatorData = "animatordata";
	public static readonly string kPrefab = "Prefab";
	public static readonly string kData = "template";

	///////////  资源 预设体

	// 加载UI
	public static readonly string kPrefabUIPath 	= "Prefab/UI";
	// 加载UI提示
	public static readonly string kUIPromptPath 	= "Prefab/UI/Prompt";
	// 加载loader
	public static readonly string kUILoaderPath 	= "Prefab/UI/Loader";

	// Common
	public static readonly string kTextureCommonPath 		= "Texture/NewUI/Common";
	public static readonly string kTextureMessagePath 		= "Texture/NewUI/Message";

	// loading
	public static readonly string kLoadingPath 				= "Texture/NewUI/Loading";
	public static readonly string kMainUIPath 		= "Texture/NewUI/MainUI";
	public static readonly string kMainUINumPath 	= "Texture/NewUI/MainUI/num";

	#region Fullname

	public static string Fullname(string path, string name)
	{
		// If either part is empty, the other is returned unchanged, without backslash conversion;
		// both null gives null.
		if(string.IsNullOrEmpty(path))
			return name;
		if(string.IsNullOrEmpty(name))
			return path;
		
		// 路径中的'\\' 变为 '/'
		string _path = path.Replace("\\", "/");
		string _name = name.Replace("\\", "/");
		
		// 当{‘/’不位于path末端,且不位于name开头时, 中间用‘/’连接
		// 或者{‘/’同时位于path末端和name开头时, 中间去掉一个‘/’
		bool _bPathEnd = (_path.LastIndexOf('/') == _path.Length - 1);
		bool _bNameStart = (_name.IndexOf('/') == 0);
		
		if (!_bPathEnd && !_bNameStart) {
			return _path + "/" + _name;
		} else if (_bPathEnd && _bNameStart) {
			return _path + _name.Substring(1, _name.Length-1);
		}
		
		return _path + _name;
	}
	/// <summary>
	/// Appends an extension with a single dot: "png" and ".png" both turn "UI/Main" into
	/// "UI/Main.png", and an empty expand adds nothing.
	/// </summary>
	public static string Fullname(string path, string name, string expand)
	{
		StringBuilder _path = new StringBuilder(Fullname(path, name));
		if (!string.IsNullOrEmpty(expand))
		{
			if(expand.IndexOf('.') != 0)
				_path.Append('.');
			_path.Append(expand);
		}
		return _path.ToString();
	}
	#endregion

}
