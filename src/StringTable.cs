/*
 * Holds localized text records keyed by integer index and returns the text for the current
 * language. Records are loaded either from a binary resource file through GarderioUtil read and
 * write callbacks, or from a list of field dictionaries. In both loaders a duplicate index keeps
 * the first record. The language is resolved lazily from the device setting unless it is set
 * explicitly.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class StringTable
{
    private SortedDictionary<int, StringRecord> m_recordList = new SortedDictionary<int, StringRecord>();
    private SystemLanguage m_curlanguageType = SystemLanguage.Unknown;

    public StringTable(string _filename)
    {
        // The reader callback expects a record count followed by that many records, the same
        // layout WriteDataDelegate produces.
        GarderioUtil.ReadResFile(_filename, ReadDataDelegate);
    }

    public StringTable(List<Dictionary<string, string>> _data)
    {
        m_recordList.Clear();
        foreach (var pData in _data)
        {
            StringRecord data = new StringRecord(pData);
            if (m_recordList.ContainsKey(data.index))
            {
                continue;
            }
            m_recordList.Add(data.index, data);
        }
    }

    public SystemLanguage GetCurLanguageType()
    {
        if (m_curlanguageType == SystemLanguage.Unknown)
        {
            // Unknown doubles as "not yet chosen", so setting Unknown makes the next call fall
            // back to the device language again.
            m_curlanguageType = Application.systemLanguage;
        }
        return m_curlanguageType;
    }

    public void SetCurLanguageType(SystemLanguage _type)
    {
        if (m_curlanguageType == _type)
        {
            return;
        }

        m_curlanguageType = _type;
    }

    public void WriteTable(string _filename)
    {
        GarderioUtil.WriteResFile(_filename, WriteDataDelegate);
    }

    #region 내부 메서드
    public void ReadDataDelegate(BinaryReader br)
    {
        int count = br.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            StringRecord pRecord = new StringRecord(br);
            if (m_recordList.ContainsKey(pRecord.index))
                continue;
            m_recordList.Add(pRecord.index, pRecord);
        }
    }

    public void WriteDataDelegate(BinaryWriter bw)
    {
        // Records are written in ascending index order, since the SortedDictionary enumerates by
        // key.
        bw.Write(m_recordList.Count);
        foreach (KeyValuePair<int, StringRecord> pRecord in m_recordList)
            pRecord.Value.Write(bw);
    }
    #endregion

    #region Get Method
    public string GetText(int _index)
    {
        if (!m_recordList.ContainsKey(_index))
        {
            // A missing index yields a diagnostic string instead of throwing, so callers always
            // receive text.
            return "con't find  : " + this.GetType() + "[idx : " + _index;
        }

        switch (GetCurLanguageType())
        {
            case SystemLanguage.Korean:
                return m_recordList[_index].strText_kor;

            case SystemLanguage.English:
                return m_recordList[_index].strText_eng;

            case SystemLanguage.Japanese:
                return m_recordList[_index].strText_jap;

            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return m_recordList[_index].strText_cha;
        }

        // Languages without a case, such as French, fall through to the English text.
        return m_recordList[_index].strText_eng;
    }
    #endregion
}
