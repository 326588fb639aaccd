/*
 * Holds one table of string rows in memory, keyed by each row's first cell. ReadAllFromDisk loads
 * it from a binary asset, and Modify and Delete rewrite it in full to strPath. The layout is a
 * string, a row count, a column count, then each row's cells as strings. The row and column counts
 * are static and shared, so they describe the table loaded last, and Modify, Delete and ReadItem
 * all depend on them.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class OneSingleFileTransformClass
{
    public enum EMode
    {
        DiskPath,
        ResourcesPath,
    }

    public static int nJudge = 1;
    public EMode Mode;

    Dictionary<string, string[]> AllData =
        new Dictionary<string, string[]>();

    private string m_ResPath;
    FileStream fs;
    Stream stream; //===========for android
    BinaryWriter binWriter;
    BinaryReader binReader;
    static int nColumns;
    static int nRows;

    Encoding encoding = Encoding.UTF8;

    static OneSingleFileTransformClass ms_Inst = null;
    /// <summary>
    /// Created lazily on first access; the private constructor leaves this as the only way to
    /// obtain an instance.
    /// </summary>
    public static OneSingleFileTransformClass Instance
    {
        get
        {
            if (ms_Inst == null)
            {
                ms_Inst = new OneSingleFileTransformClass();
            }
            return ms_Inst;
        }
    }
    private OneSingleFileTransformClass()
    {
    }
    /// <summary>
    /// The file that Modify and Delete delete and recreate. Nothing in this class assigns it, so it
    /// must be set before either is called.
    /// </summary>
    public string strPath = string.Empty;
    /// <summary>
    /// Records the asset path and registers it with ReadExcelDataManager as NoRead; "cfg/Item"
    /// becomes "cfg/Item.assetbundle". It returns true in every case.
    /// </summary>
    public bool SetupPath(string path)
    {
        m_ResPath = path + ".assetbundle";
        ReadExcelDataManager.getInit().Add(m_ResPath);
        return true;
    }
    public void SetupResPath(string path)
    {
        m_ResPath = path;
    }

    /// <summary>
    /// Updates or appends a row, then rewrites the whole file. For an existing ID, the stored array
    /// is overwritten cell by cell, so strOneRow needs at least nColumns entries. A new ID stores
    /// the caller's array itself and raises the row count by one.
    /// </summary>
    public bool Modify(string strID, string[] strOneRow)
    {
        if (AllData.ContainsKey(strID))//如果字典列表含有strID  
        {
            for (int i = 0; i < nColumns; i++)
            {
                AllData[strID][i] = strOneRow[i];

            }

            File.Delete(strPath);
            fs = new FileStream(strPath, FileMode.CreateNew,
                FileAccess.Write);
            binWriter = new BinaryWriter(fs, encoding);
            // The layout ReadAllFromDisk reads: the table name, row count, column count, then the
            // cells row by row.
            binWriter.Write(Path.GetFileNameWithoutExtension(strPath));
            binWriter.Write(nRows);
            binWriter.Write(nColumns);
            // Rows are written in dictionary enumeration order, nColumns cells each, which is what
            // ReadAllFromDisk reads back.
            foreach (KeyValuePair<string, string[]> kv in AllData)
            {
                for (int j = 0; j < nColumns; j++)
                {
                    binWriter.Write(AllData[kv.Key][j]);
                }
            }
            binWriter.Close();
            fs.Close();

            return true;
        }
        else                                     // 如果字典不包含这些数据  
        {
            AllData.Add(strID, strOneRow);

            File.Delete(strPath);
            fs = new FileStream(strPath, FileMode.CreateNew,
                FileAccess.Write);
            binWriter = new BinaryWriter(fs, encoding);
            binWriter.Write(Path.GetFileNameWithoutExtension(strPath));
            binWriter.Write(++nRows);
            binWriter.Write(nColumns);
            foreach (KeyValuePair<string, string[]> kv in AllData)
            {
                for (int j = 0; j < nColumns; j++)
                {
                    binWriter.Write(AllData[kv.Key][j]);
                }
            }
            binWriter.Close();
            fs.Close();
            return true;
        }

    }

    /// <summary>
    /// Removes the row and rewrites the file with the count lowered by one. When the ID is absent,
    /// it returns false and leaves the file alone.
    /// </summary>
    public bool Delete(string strID)
    {
        if (AllData.ContainsKey(strID))
        {
            AllData.Remove(strID);

            File.Delete(strPath);
            fs = new FileStream(strPath, FileMode.CreateNew,
            FileAccess.Write);
            binWriter = new BinaryWriter(fs, encoding);
            binWriter.Write(Path.GetFileNameWithoutExtension(strPath));
            binWriter.Write(--nRows);
            binWriter.Write(nColumns);
            foreach (KeyValuePair<string, string[]> kv in AllData)
            {
                for (int j = 0; j < nColumns; j++)
                {
                    binWriter.Write(AllData[kv.Key][j]);
                }
            }
            binWriter.Close();
            fs.Close();

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns a copy of the row's first nColumns cells. An unknown ID gets ten empty strings,
    /// whatever nColumns is.
    /// </summary>
    public string[] ReadItem(string strID)
    {
        string[] strOneRow = new string[nColumns];
        if (AllData.ContainsKey(strID))
        {
            for (int j = 0; j < nColumns; j++)
            {
                strOneRow[j] = AllData[strID][j];
            }

        }
        else
        {
            strOneRow = new string[10];
            for (int j = 0; j < 10; j++)
            {
                strOneRow[j] = string.Empty;
            }
        }

        return strOneRow;
    }

    /// <summary>
    /// Discards the in-memory table and rebuilds it from the asset that RText.Load returns for
    /// fileName under ResourcePath.kData. Mode affects only whether that asset is unloaded
    /// afterwards.
    /// </summary>
    public Dictionary<string, string[]> ReadAllFromDisk(string fileName)
    {
        TextAsset asset = null;
        AllData.Clear();


        #region 集成
        asset = RText.Load(ResourcePath.kData, fileName);
        stream = new MemoryStream(asset.bytes);
        #endregion

        binReader = new BinaryReader(stream, encoding);
        // A leading string, the table name, comes before the counts and is skipped unread.
        binReader.ReadString();
        nRows = binReader.ReadInt32();
        nColumns = binReader.ReadInt32();

        for (int i = 0; i < nRows; i++)
        {
            string[] strOneRow = new string[nColumns];

            for (int j = 0; j < nColumns; j++)
            {
                strOneRow[j] = binReader.ReadString();
            }
            // Rows whose ID is "-1" are read but neither stored nor counted: with nRows 3 and one
            // such row, four rows are consumed. When an ID appears more than once, the first row
            // wins.
            if (strOneRow[0].Equals("-1"))
            {
                i--;
                continue;
            }
            else if (!AllData.ContainsKey(strOneRow[0]))
            {
                AllData.Add(strOneRow[0], strOneRow);
            }
        }

        binReader.Close();
        stream.Close();

        if (Mode == EMode.ResourcesPath)
        {
            Resources.UnloadAsset(asset);
        }
        return AllData;
    }

}
