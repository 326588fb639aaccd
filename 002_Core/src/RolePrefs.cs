/*
 * Loads, holds and saves the current character's parameter and property data through PlayerPrefs
 * as JSON. The keys are "Param_" or "Property_" followed by a character id, so id 7 reads
 * "Param_7" and "Property_7". The Set methods replace the held data and mark it changed.
 * AutoSaveData writes only what was marked, clearing each flag before saving. Saving needs
 * CurrentParam set, because both keys take their id from CurrentParam.ObjID.
 */
using UnityEngine;

/// <summary>
/// 角色
/// </summary>
public class RolePrefs
{
    public RolePrefs()
    {
            
    }

    private const string ParamKey = "Param_";
    private const string PropertyKey = "Property_";

    /// <summary>
    /// The id most recently passed to LoadRoleData. The save methods do not use it.
    /// </summary>
    public static int LoadCharacterId;

    private static CharacterParam _currentParam = null;
    public static CharacterParam CurrentParam
    {
        get { return _currentParam; }
        set { _currentParam = value; }
    }

    private static CharacterProperty _currentProperty;
    public static CharacterProperty CurrentProperty
    {
        get { return _currentProperty; }
        set { _currentProperty = value; }
    }

    /// <summary>
    /// Set by the Set methods and cleared by AutoSaveData. Nothing is written while a flag is
    /// false.
    /// </summary>
    private static bool ParamDataChange;
    private static bool PropertyDataChange;

    public static void LoadRoleData(int _characterID)
    {
        Print.LogError("LoadRoleData() _characterID:" + _characterID);
        LoadCharacterId = _characterID;

        string paramString = string.Empty;
        string propertyString = string.Empty;
        ReadData(_characterID, out paramString, out propertyString);
        // An empty stored string leaves no data, so nothing from an earlier character remains.
        if (!string.IsNullOrEmpty(paramString))
        {
            CurrentParam = JsonUtils.DeserializeObject<CharacterParam>(paramString);
        }
        else
        {
            CurrentParam = null;
        }
        if (!string.IsNullOrEmpty(propertyString))
        {
            CurrentProperty = JsonUtils.DeserializeObject<CharacterProperty>(propertyString);
        }
        else
        {
            CurrentProperty = null;
        }
    }

    public static void SetData(CharacterParam _Param, CharacterProperty _Property)
    {
        SetParamData(_Param);
        SetPropertyData(_Property);
    }

    public static void SetParamData(CharacterParam _Param)
    {
        ParamDataChange = true;
        CurrentParam = _Param;
    }

    public static void SetPropertyData(CharacterProperty _Property)
    {
        PropertyDataChange = true;
        CurrentProperty = _Property;
    }

    /// <summary>
    /// The key uses CurrentParam.ObjID, so CurrentParam must not be null when this runs.
    /// </summary>
    private static void SavaParamData()
    {
        string key = ParamKey + CurrentParam.ObjID;
        string data = JsonUtils.SerializeObject<CharacterParam>(CurrentParam);
        SavaData(key, data);
    }

    private static void SavaPropertyData()
    {
        string key = PropertyKey + CurrentParam.ObjID;
        string data = JsonUtils.SerializeObject<CharacterProperty>(CurrentProperty);
        SavaData(key, data);
    }

    private static void SavaData(string _key, string _data)
    {
        Print.LogError("SaveData() _key: " + _key + "  _data:" + _data);
        // Save writes the preferences to storage immediately, so each changed block is persisted
        // as AutoSaveData runs.
        PlayerPrefs.SetString(_key, _data);
        PlayerPrefs.Save();
    }

    private static void ReadData(int ObjId, out string _ParamData, out string _PropertyData)
    {
        string paramKey = ParamKey + ObjId.ToString();
        // PlayerPrefs.GetString returns an empty string for a missing key, which LoadRoleData
        // treats as no data.
        _ParamData = PlayerPrefs.GetString(paramKey);

        string propertyKey = PropertyKey + ObjId.ToString();
        _PropertyData = PlayerPrefs.GetString(propertyKey);
        Print.LogError("ReadData() ObjId: " + ObjId + "  _PropertyData:" + _PropertyData + "\n\n\n_ParamData:" + _ParamData);
    }

    public static void AutoSaveData()
    {
        if (ParamDataChange)
        {
            ParamDataChange = false;
            SavaParamData();
        }

        if (PropertyDataChange)
        {
            PropertyDataChange = false;
            SavaPropertyData();
        }
    }
}
