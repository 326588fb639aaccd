/*
 * Caches textures, render textures and sprites loaded through AssetBundleRef, keyed by the path
 * string built with the inherited Fullname. Each asset kind follows one pattern. A ByRoot overload
 * prefixes a fixed root folder, and a path-and-name overload joins its two parts. The fullname
 * overload does the work: it returns the cached entry, or loads the asset and caches the result,
 * null included. Async variants invoke the callback at once for empty or cached names, and
 * otherwise return AssetBundleRef's enumerator with a callback that fills the cache. Sprites fall
 * back to an atlas lookup when a direct load fails.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class RTexture : ResourcePath {

	/// <summary>
	/// Root folders that the ByRoot overloads prepend, so LoadTextureByRoot("bg") looks up
	/// "Texture/bg".
	/// </summary>
	public static readonly string kTexturePath = "Texture";
	public static readonly string kTexture2DPath = "Texture2D";
	public static readonly string kRenderTexturePath = "RenderTexture";
	public static readonly string kSpritePath = "Sprite";

	/// <summary>
	/// Static caches shared by every caller. Failed loads are stored as null, so a missing asset is
	/// not retried until its entry is unloaded. spritesDict is keyed by atlas path and holds every
	/// sprite of that atlas.
	/// </summary>
	static Dictionary<string, Texture> textureDict = new Dictionary<string, Texture>();
	static Dictionary<string, Texture2D> texture2DDict = new Dictionary<string, Texture2D>();
	static Dictionary<string, RenderTexture> renderTextureDict = new Dictionary<string, RenderTexture>();
	static Dictionary<string, Sprite> spriteDict = new Dictionary<string, Sprite>();
	static Dictionary<string, Sprite[]> spritesDict = new Dictionary<string, Sprite[]>();

	#region Texture

	public static Texture LoadTextureByRoot(string name)
	{
		string fullname = Fullname(kTexturePath, name);
		return LoadTexture(fullname);
	}
	public static Texture LoadTexture(string path, string name)
	{
		string fullname = Fullname(path, name);
		return LoadTexture(fullname);
	}
	public static Texture LoadTexture(string fullname)
	{
		// Null or empty names return null before the cache is touched, since Dictionary throws on
		// a null key.
		if (string.IsNullOrEmpty(fullname))
			return null;

		// A cache hit returns whatever was stored, including a null from an earlier failed load.
		if (textureDict.ContainsKey(fullname))
			return textureDict[fullname];

		Texture loadAsset = AssetBundleRef.LoadAsset<Texture>(fullname);
		// Add cannot collide because the key was just checked absent. The entry is added before
		// the null check so that failures are remembered too.
		textureDict.Add(fullname, loadAsset);

		if(loadAsset == null)
			Print.LogError("load texture failure! fullname = " + fullname);

		return loadAsset;
	}

	/// <summary>
	/// Enumerator that ends at once; it is returned when the callback has already run, so callers
	/// can always yield or start the result as a coroutine.
	/// </summary>
	static IEnumerator FunctionEmpty() { yield break; }

	public static IEnumerator LoadTextureAsyncByRoot(string name, UnityAction<Texture> callback)
	{
		string fullname = Fullname(kTexturePath, name);
		return LoadTextureAsync(fullname, callback);
	}
	public static IEnumerator LoadTextureAsync(string path, string name, UnityAction<Texture> callback)
	{
		string fullname = Fullname(path, name);
		return LoadTextureAsync(fullname, callback);
	}
	public static IEnumerator LoadTextureAsync(string fullname, UnityAction<Texture> callback)
	{
		// For an empty name the callback receives null right away, inside this call.
		if (string.IsNullOrEmpty(fullname))
		{ 
			if(callback != null) 
				callback(null);
			return FunctionEmpty();
		}

		// Cached entries are delivered synchronously, before the returned enumerator is ever run.
		if (textureDict.ContainsKey(fullname))
		{ 
			if(callback != null)
				callback(textureDict[fullname]);
			return FunctionEmpty();
		}
			
		return AssetBundleRef.LoadAssetAsync<Texture>(fullname, (texture) => {
			
			// The indexer is used instead of Add because two loads of the same name can both miss
			// the cache before either finishes; the later completion overwrites without throwing.
			textureDict[fullname] = texture;
			
			if(texture == null)
				Print.LogError("load texture failure! fullname = " + fullname);
			
			if(callback != null) 
				callback(texture);
		});
	}
	public static void UnloadTexture(string path, string name)
	{
		string fullname = Fullname(path, name);
		UnloadTexture(fullname);
	}
	/// <summary>
	/// Only forgets the cached reference, so a later load asks AssetBundleRef again; unknown names
	/// are ignored.
	/// </summary>
	public static void UnloadTexture(string fullname)
	{
		if (textureDict.ContainsKey(fullname))
			textureDict.Remove(fullname);
	}
	/// <summary>
	/// Clears only the Texture cache; each other asset kind has its own UnloadAll method.
	/// </summary>
	public static void UnloadAllTexture()
	{
		textureDict.Clear();
	}

	#endregion

	#region Texture2D

	public static Texture2D LoadTexture2DByRoot(string name)
	{
		string fullname = Fullname(kTexture2DPath, name);
		return LoadTexture2D(fullname);
	}
	public static Texture2D LoadTexture2D(string path, string name)
	{
		string fullname = Fullname(path, name);
		return LoadTexture2D(fullname);
	}
	/// <summary>
	/// Same cache-then-load rule as LoadTexture but with its own dictionary, so one fullname can be
	/// cached separately as Texture and as Texture2D.
	/// </summary>
	public static Texture2D LoadTexture2D(string fullname)
	{
		if (string.IsNullOrEmpty(fullname))
			return null;

		if (texture2DDict.ContainsKey(fullname))
			return texture2DDict[fullname];

		Texture2D loadAsset = AssetBundleRef.LoadAsset<Texture2D>(fullname);
		texture2DDict.Add(fullname, loadAsset);

		if(loadAsset == null)
			Print.LogError("load texture2d failure! fullname = " + fullname);

		return loadAsset;
	}

	public static IEnumerator LoadTexture2DAsyncByRoot(string name, UnityAction<Texture2D> callback)
	{
		string fullname = Fullname(kTexture2DPath, name);
		return LoadTexture2DAsync(fullname, callback);
	}
	public static IEnumerator LoadTexture2DAsync(string path, string name, UnityAction<Texture2D> callback)
	{
		string fullname = Fullname(path, name);
		return LoadTexture2DAsync(fullname, callback);
	}
	public static IEnumerator LoadTexture2DAsync(string fullname, UnityAction<Texture2D> callback)
	{
		if (string.IsNullOrEmpty(fullname))
		{ 
			if(callback != null) 
				callback(null);
			return FunctionEmpty();
		}

		if (texture2DDict.ContainsKey(fullname))
		{ 
			if(callback != null)
				callback(texture2DDict[fullname]);
			return FunctionEmpty();
		}

		return AssetBundleRef.LoadAssetAsync<Texture2D>(fullname, (texture2D) => {
			
			texture2DDict[fullname] = texture2D;
			
			if(texture2D == null)
				Print.LogError("load texture2d failure! fullname = " + fullname);
			
			if(callback != null) 
				callback(texture2D);
		});
	}
	public static void UnloadTexture2D(string path, string name)
	{
		string fullname = Fullname(path, name);
		UnloadTexture2D(fullname);
	}
	public static void UnloadTexture2D(string fullname)
	{
		if (texture2DDict.ContainsKey(fullname))
			texture2DDict.Remove(fullname);
	}
	public static void UnloadAllTexture2D()
	{
		texture2DDict.Clear();
	}

	#endregion

	#region RenderTexture

	public static RenderTexture LoadRenderTextureByRoot(string name)
	{
		string fullname = Fullname(kRenderTexturePath, name);
		return LoadRenderTexture(fullname);
	}
	public static RenderTexture LoadRenderTexture(string path, string name)
	{
		string fullname = Fullname(path, name);
		return LoadRenderTexture(fullname);
	}
	/// <summary>
	/// Same cache-then-load rule again, kept in renderTextureDict.
	/// </summary>
	public static RenderTexture LoadRenderTexture(string fullname)
	{
		if (string.IsNullOrEmpty(fullname))
			return null;

		if (renderTextureDict.ContainsKey(fullname))
			return renderTextureDict[fullname];

		RenderTexture loadAsset = AssetBundleRef.LoadAsset<RenderTexture>(fullname);
		renderTextureDict.Add(fullname, loadAsset);

		if(loadAsset == null)
			Print.LogError("load texture2d failure! fullname = " + fullname);

		return loadAsset;
	}

	public static IEnumerator LoadRenderTextureAsyncByRoot(string name, UnityAction<RenderTexture> callback)
	{
		string fullname = Fullname(kRenderTexturePath, name);
		return LoadRenderTextureAsync(fullname, callback);
	}
	public static IEnumerator LoadRenderTextureAsync(string path, string name, UnityAction<RenderTexture> callback)
	{
		string fullname = Fullname(path, name);
		return LoadRenderTextureAsync(fullname, callback);
	}
	public static IEnumerator LoadRenderTextureAsync(string fullname, UnityAction<RenderTexture> callback)
	{
		if (string.IsNullOrEmpty(fullname))
		{ 
			if(callback != null) 
				callback(null);
			return FunctionEmpty();
		}
		
		if (renderTextureDict.ContainsKey(fullname))
		{ 
			if(callback != null)
				callback(renderTextureDict[fullname]);
			return FunctionEmpty();
		}
		
		return AssetBundleRef.LoadAssetAsync<RenderTexture>(fullname, (renderTexture) => {
			
			renderTextureDict[fullname] = renderTexture;
			
			if(renderTexture == null)
				Print.LogError("load texture2d failure! fullname = " + fullname);
			
			if(callback != null) 
				callback(renderTexture);
		});
	}
	public static void UnloadRenderTexture(string path, string name)
	{
		string fullname = Fullname(path, name);
		UnloadRenderTexture(fullname);
	}
	public static void UnloadRenderTexture(string fullname)
	{
		if (renderTextureDict.ContainsKey(fullname))
			renderTextureDict.Remove(fullname);
	}
	public static void UnloadAllRenderTexture()
	{
		renderTextureDict.Clear();
	}

	#endregion

	#region Sprite

	public static Sprite LoadSpriteByRoot(string name)
	{
		string fullname = Fullname(kSpritePath, name);
		return LoadSprite(fullname);
	}
	public static Sprite LoadSprite(string path, string name)
	{
		string fullname = Fullname(path, name);
		return LoadSprite(fullname);
	}
	/// <summary>
	/// Tries the fullname as a standalone sprite first and only then as an entry inside an atlas.
	/// </summary>
	public static Sprite LoadSprite(string fullname)
	{
		if (string.IsNullOrEmpty(fullname))
			return null;

		if (spriteDict.ContainsKey(fullname))
			return spriteDict[fullname];

		Sprite loadAsset = AssetBundleRef.LoadAsset<Sprite>(fullname);
		// With no standalone sprite, the name is split into an atlas path and a sprite name. For
		// "Sprite/Icon/hero_12", if FileHelper.GetName yields "hero_12", the atlas
		// "Sprite/Icon/hero" is loaded and its sprite named "hero_12" is returned.
		if(loadAsset == null)
		{
			string spriteName = FileHelper.GetName(fullname, false);
			string atlasPath = GetAtlasPathByIndex(fullname);
			loadAsset = LoadSpriteByAtlas(atlasPath, spriteName);
		}
		// The result, found or null, is cached under the sprite's own fullname; the atlas array is
		// cached separately by LoadSpriteByAtlas.
		spriteDict.Add(fullname, loadAsset);
		
		if(loadAsset == null)
			Print.LogError("load sprite failure! fullname = " + fullname);
		
		return loadAsset;
	}

	/// <summary>
	/// Loads every sprite at atlasPath once and keeps the array in spritesDict, even when it is
	/// null, so later sprites from the same atlas are searched without reloading.
	/// </summary>
	static Sprite LoadSpriteByAtlas(string atlasPath, string spriteName)
	{
		Sprite[] sprites = null;
		if (spritesDict.ContainsKey(atlasPath))
		{
			sprites = spritesDict[atlasPath];
		}else{
			sprites = AssetBundleRef.LoadAllAssets<Sprite>(atlasPath);
			spritesDict.Add(atlasPath, sprites);
		}

		return FindSpriteByAtlas(sprites, spriteName);
	}

	/// <summary>
	/// Linear search that returns the first sprite whose name matches exactly; a null array or no
	/// match gives null.
	/// </summary>
	static Sprite FindSpriteByAtlas(Sprite[] sprites, string spriteName)
	{
		if(sprites != null)
		{
			foreach(Sprite sprite in sprites)
			{
				if(sprite.name == spriteName)
					return sprite;
			}
		}
	
		return null;
	}

	public static IEnumerator LoadSpriteAsyncByRoot(string name, UnityAction<Sprite> callback)
	{
		string fullname = Fullname(kSpritePath, name);
		return LoadSpriteAsync(fullname, callback);
	}
	public static IEnumerator LoadSpriteAsync(string path, string name, UnityAction<Sprite> callback)
	{
		string fullname = Fullname(path, name);
		return LoadSpriteAsync(fullname, callback);
	}
	public static IEnumerator LoadSpriteAsync(string fullname, UnityAction<Sprite> callback)
	{
		if (string.IsNullOrEmpty(fullname))
		{ 
			if(callback != null) 
				callback(null);
			return FunctionEmpty();
		}
		
		if (spriteDict.ContainsKey(fullname))
		{ 
			if(callback != null)
				callback(spriteDict[fullname]);
			return FunctionEmpty();
		}
		
		// Async loads use the same atlas fallback, but the atlas step inside this callback runs
		// synchronously through LoadSpriteByAtlas.
		return AssetBundleRef.LoadAssetAsync<Sprite>(fullname, (sprite) => {

			if(sprite == null)
			{
				string spriteName = FileHelper.GetName(fullname, false);
				string atlasPath = GetAtlasPathByIndex(fullname);
				sprite = LoadSpriteByAtlas(atlasPath, spriteName);
			}

			spriteDict[fullname] = sprite;
			
			if(sprite == null)
				Print.LogError("load sprite failure! fullname = " + fullname);
			
			if(callback != null) 
				callback(sprite);
		});
	}
	/// <summary>
	/// On an atlas cache hit the callback gets the sprite immediately. Otherwise the all-assets
	/// enumerator is returned, and its callback stores the array and reports the match.
	/// </summary>
	static IEnumerator LoadSpriteAsyncByAtlas(string atlasPath, string spriteName, UnityAction<Sprite> callback)
	{
		Sprite[] sprites = null;
		if (spritesDict.ContainsKey(atlasPath))
		{
			sprites = spritesDict[atlasPath];
		}
		else
		{
			return AssetBundleRef.LoadAllAssetsAsync<Sprite>(atlasPath, (_sprites) => {
				
				spritesDict[atlasPath] = _sprites;
				Sprite foundSprite = FindSpriteByAtlas(_sprites, spriteName);
				
				if(callback != null) 
					callback(foundSprite);
			});
		}
		
		Sprite sprite = FindSpriteByAtlas(sprites, spriteName);

		if(callback != null) 
			callback(sprite);

		return FunctionEmpty();
	}

	/// <summary>
	/// Cuts fullname at its last underscore when the name part has an underscore after its first
	/// character. A name without an underscore, or one starting with it, maps to itself, so
	/// "Sprite/Icon/hero" stays unchanged.
	/// </summary>
	public static string GetAtlasPathByIndex(string fullname)
	{
		string spriteName = FileHelper.GetName(fullname, false);
		int index = spriteName.LastIndexOf("_");
		return index > 0 ? fullname.Substring(0, fullname.LastIndexOf("_")) : fullname;
	}
	
	/// <summary>
	/// The index part is dropped and the whole atlas returned, so "Sprite/Icon/hero_3" and
	/// "Sprite/Icon/hero" yield the same array.
	/// </summary>
	public static Sprite[] LoadSprites(string path, string name)
	{
		string fullname = Fullname(path, name);
		string atlasPath = GetAtlasPathByIndex(fullname);
		return LoadSpritesByAtlas(atlasPath);
	}
	
	public static Sprite[] LoadSprites(string fullname)
	{
		string atlasPath = GetAtlasPathByIndex(fullname);
		return LoadSpritesByAtlas(atlasPath);
	}

	/// <summary>
	/// Atlas arrays are cached by atlas path, null results included, and this cache is shared with
	/// the single-sprite fallback.
	/// </summary>
	public static Sprite[] LoadSpritesByAtlas(string atlasPath)
	{
		if (string.IsNullOrEmpty(atlasPath))
			return null;
		
		if (spritesDict.ContainsKey(atlasPath))
			return spritesDict[atlasPath];

		Sprite[] loadAssets = AssetBundleRef.LoadAllAssets<Sprite>(atlasPath);
		spritesDict.Add(atlasPath, loadAssets);
		
		if(loadAssets == null)
			Print.LogError("load sprite failure! atlasPath = " + atlasPath);
		
		return loadAssets;
	}

	public static IEnumerator LoadSpritesAsync(string path, string name, UnityAction<Sprite[]> callback)
	{
		string fullname = Fullname(path, name);
		string atlasPath = GetAtlasPathByIndex(fullname);
		return LoadSpritesAsyncByAtlas(atlasPath, callback);
	}
	
	public static IEnumerator LoadSpritesAsync(string fullname, UnityAction<Sprite[]> callback)
	{
		string atlasPath = GetAtlasPathByIndex(fullname);
		return LoadSpritesAsyncByAtlas(atlasPath, callback);
	}

	/// <summary>
	/// Same immediate-callback rules as LoadTextureAsync, with spritesDict as the cache.
	/// </summary>
	public static IEnumerator LoadSpritesAsyncByAtlas(string atlasPath, UnityAction<Sprite[]> callback)
	{
		if (string.IsNullOrEmpty(atlasPath))
		{ 
			if(callback != null) 
				callback(null);
			return FunctionEmpty();
		}
		
		if (spritesDict.ContainsKey(atlasPath))
		{ 
			if(callback != null)
				callback(spritesDict[atlasPath]);
			return FunctionEmpty();
		}
		
		return AssetBundleRef.LoadAllAssetsAsync<Sprite>(atlasPath, (sprites) => {
			
			spritesDict[atlasPath] = sprites;
			
			if(sprites == null)
				Print.LogError("load sprite failure! atlasPath = " + atlasPath);
			
			if(callback != null) 
				callback(sprites);
		});
	}

	public static void UnloadSprite(string path, string name)
	{
		string fullname = Fullname(path, name);
		UnloadSprite(fullname);
	}
	/// <summary>
	/// A fullname cached as a single sprite is removed alone. Otherwise it is treated as an atlas
	/// member, and the cached array for its atlas path is dropped; single sprites already taken
	/// from that atlas stay cached.
	/// </summary>
	public static void UnloadSprite(string fullname)
	{
		if (spriteDict.ContainsKey(fullname)) {
			spriteDict.Remove(fullname);
		} else {
			string atlasPath = GetAtlasPathByIndex(fullname);
			if (spritesDict.ContainsKey(atlasPath))
				spritesDict.Remove(atlasPath);
		}
	}
	/// <summary>
	/// Clears the standalone and atlas sprite caches together.
	/// </summary>
	public static void UnloadAllSprite()
	{
		spriteDict.Clear();
		spritesDict.Clear();
	}

	#endregion

	/// <summary>
	/// Empties all five caches; it only drops the references held in this class.
	/// </summary>
	public static void UnloadAll()
	{
		UnloadAllTexture();
		UnloadAllTexture2D();
		UnloadAllRenderTexture();
		UnloadAllSprite();
	}

}
