/*
 * Tracks loading state per path. Add registers a path as NoRead; AddData stores its bytes and
 * calls a matching ExcelData reader by reflection; GetData hands the bytes out once and marks the
 * path LoadData.
 */
using System.Collections;

public class ReadExcelData {

    public ReadExcelDataStatus Status { get; set; }
    public byte[] Bytes { get; set; }
}

public class ReadExcelDataManager {

	private static ReadExcelDataManager _init = new ReadExcelDataManager();
	private Hashtable _dicData = new Hashtable();
	
    public ReadExcelDataManager() {
    }
	
	public static ReadExcelDataManager getInit()
	{
		return _init;
	}
	
	public void Add(string path) {
		if (!_dicData.ContainsKey(path)) {
			_dicData.Add(path,new ReadExcelData(){Status = ReadExcelDataStatus.NoRead});
		}
	}

	public void AddData(string path,byte[] bytes) {
		if (_dicData.ContainsKey(path)) {
			((ReadExcelData)_dicData[path]).Bytes = bytes;
			((ReadExcelData)_dicData[path]).Status = ReadExcelDataStatus.ReadData;
			// The class name is the text between the last slash and the last dot. For
			// "cfg/Item.assetbundle", slash 3 and dot 8 give Substring(4, 4) = "Item", so
			// ReadItemData is looked up.
			int slashIndex = path.LastIndexOf('/') ;
			int dotIndex = path.LastIndexOf('.');
			if (dotIndex <= slashIndex) dotIndex = path.Length;
			string className = path.Substring(slashIndex + 1,dotIndex - slashIndex - 1);

			// GetMethod with a name alone finds only public methods. If none matches, the bytes
			// are stored and no reader is called.
			System.Reflection.MethodInfo m = typeof(ExcelData).GetMethod(string.Format("Read{0}Data", className));

            if (m != null)
            {
                m.Invoke(ExcelData.Instance, null);
            }
		}
	}
	
	/// <summary>
	/// The stored bytes are cleared once returned, so a second call for the same path yields null.
	/// </summary>
	public byte[] GetData(string path) {
		if (_dicData.ContainsKey(path)) {
			byte[] bytes = ((ReadExcelData)_dicData[path]).Bytes;
			((ReadExcelData)_dicData[path]).Bytes = null;
			((ReadExcelData)_dicData[path]).Status = ReadExcelDataStatus.LoadData;
			return bytes;
		}
		return null;
	}
	
	public ReadExcelDataStatus GetStatus(string path) {
		if (_dicData.ContainsKey(path)) {
			return ((ReadExcelData)_dicData[path]).Status;
		}
        return ReadExcelDataStatus.None;
	}
}
