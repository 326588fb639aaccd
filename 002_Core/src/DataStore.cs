/*
 * ScriptableObject of JSON strings: Init sizes the array and resets the write index, then
 * AddString fills slots in order.
 */
using UnityEngine;

public class DataStore : ScriptableObject
{
    public string[] jsonTableArray;//json String类型

    private int idx = 0;
    public void Init(int count)
    {
        idx = 0;
        jsonTableArray = new string[count];
    }

    public void AddString(string json)
    {
        jsonTableArray[idx] = json;
        idx++;
    }

    public string[] GetArray()
    {
        return jsonTableArray;
    }

}
