/*
 * Plays and tracks pooled audio for background music and effects, reusing Sound objects per clip
 * path and keeping volumes in PlayerPrefs. The singleton is created on first access and survives
 * scene loads. Its Awake loads the saved volumes and builds the two per-type buckets that every
 * lookup needs. PlaySound is the single playback path: the BGM and effect helpers pass it a
 * volume, a loop flag and whether a busy instance may be reused, and it finds or creates a child
 * Sound under this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundMgr : MonoBehaviour
{
    /// <summary>
    /// Volume used when PlayerPrefs has no saved value under the "bgm" or "sound" key.
    /// </summary>
    private const float default_bgm = 1.0f;
    private const float default_effect = 1.0f;

    // 버톤 클릭음
    private string m_buttonSoundPath = "sound/button";
    private string m_keySoundPath = "sound/key";

    // 볼륨
    float m_volume_bgm = SoundMgr.default_bgm;
    float m_volume_effect = SoundMgr.default_effect;

    //! 사운드 타입 관리용 구조체
    public enum eTYPE : int
    {
        BGM = 0,
        EFFECT_SOUND,
    }

    // 동적으로 생성 소멸을 수행 하므로, 검색을 빠르게 하기 위해, 인덱스를 이용하여, Path를 저장함으로써 균형을 맞춘다.
    private SortedDictionary<SoundMgr.eTYPE, SortedDictionary<int, List<Sound>>> m_soundList = new SortedDictionary<SoundMgr.eTYPE, SortedDictionary<int, List<Sound>>>();

    static private SoundMgr ms_instance = null;
    static public SoundMgr Instance
    {
        get
        {
            if (null == ms_instance)
            {
                GameObject kObject = new GameObject("SoundMgr");
                // AddComponent runs Awake on the new active object, so volumes and buckets are
                // ready before the instance is returned.
                ms_instance = kObject.AddComponent<SoundMgr>();
                DontDestroyOnLoad(kObject);
            }
            return ms_instance;
        }
    }

    #region 내부 메서드
    void Awake()
    {
        m_volume_bgm = PlayerPrefs.GetFloat("bgm", SoundMgr.default_bgm);
        m_volume_effect = PlayerPrefs.GetFloat("sound", SoundMgr.default_effect);

        m_soundList.Clear();

        // BGM은 하나만 존재
        m_soundList.Add(eTYPE.BGM, new SortedDictionary<int, List<Sound>>());
        // EffectSound는 여러개 존재할 수 있음
        m_soundList.Add(eTYPE.EFFECT_SOUND, new SortedDictionary<int, List<Sound>>());
    }

    // 볼륨 조절
    public void SetSoundVolume(SoundMgr.eTYPE _type, float _volume)
    {
        if (m_soundList.ContainsKey(_type) == false)
            return;

        SortedDictionary<int, List<Sound>>.Enumerator iter = m_soundList[_type].GetEnumerator();
        while (iter.MoveNext())
        {
            List<Sound> pSoundList = iter.Current.Value;
            for (int index = 0; index < pSoundList.Count; ++index)
                pSoundList[index].SetVolume(_volume);
        }
    }

    // 일괄 멈춤
    public void StopSound(SoundMgr.eTYPE _type)
    {
        if (m_soundList.ContainsKey(_type) == false)
            return;

        SortedDictionary<int, List<Sound>> list = m_soundList[_type];
        SortedDictionary<int, List<Sound>>.Enumerator iter = list.GetEnumerator();
        while (iter.MoveNext())
        {
            List<Sound> pSoundList = iter.Current.Value;
            for (int index = 0; index < pSoundList.Count; ++index)
                pSoundList[index].Stop();
        }
    }

    //! 사운드 찾거나, 생성하고 최종 생성된 사운드를 반환
    public Sound PlaySound(SoundMgr.eTYPE _type, string _strPath, float _volume, bool _isloop, bool _isSameOver)
    {
        if (m_soundList.ContainsKey(_type) == false)
            return null;

        // Null or empty paths return null before any pool entry is created for them.
        if (_strPath == null || _strPath.Length <= 0)
            return null;

        // 정확한 타입의 사운드 리스트를 찾아온다
        SortedDictionary<int, List<Sound>> soundList = m_soundList[_type];

        // path로 찾아보고 없으면 만든다.
        int key = _strPath.GetHashCode();

        // Pool of every Sound created for this path's hash code; entries are never removed and are
        // reused once their GameObject is inactive.
        List<Sound> pSameSoundList = null;
        // Chosen by Find below: with _isSameOver true the first pooled entry matches whatever its
        // active state, so it is replayed; otherwise only an inactive entry qualifies.
        Sound snd = null;

        if (soundList.ContainsKey(key) == false)
        {
            pSameSoundList = new List<Sound>();
            soundList.Add(key, pSameSoundList);
        }
        else
            pSameSoundList = soundList[key];

        // 관리되는 사운드중 사용하지 않는 녀석, 또는 반복 코드에 승인되는 반복된 오디오 스트림인지
        snd = pSameSoundList.Find(delegate (Sound _search) { return true == _isSameOver || _search.gameObject.activeSelf == false; });

        // 가지고 있는 사운드만 사용하다가, 없으면 새로만드는 경우는 피하자. 정책으로 가야한다.
        if (null == snd)
        {
            // Reached when every pooled instance's GameObject is still active and reuse is off, or
            // the pool is new; the pool then grows by one child under this manager.
            GameObject pSoundObj = new GameObject();
            snd = pSoundObj.AddComponent<Sound>();
            ResUtil.SetAttach(snd.transform, this.transform);
            snd.Init(_type, _strPath);
            pSameSoundList.Add(snd);
        }

        // 사운드 플레이
        snd.Play(_isloop, _volume);

        return snd;
    }
    #endregion

    #region 배경 사운드 관련
    public float getVolume_bgm { get { return m_volume_bgm; } }
    public void SetVolume_bgm(float _volume, bool _isSave = false)
    {
        m_volume_bgm = _volume;
        // Pushes the new level to every pooled BGM instance; saving to PlayerPrefs is optional and
        // separate.
        SetSoundVolume(eTYPE.BGM, _volume);

        if (true == _isSave)
        {
            PlayerPrefs.SetFloat("bgm", _volume);
            PlayerPrefs.Save();
        }
    }

    public void PlayBGM(string _strPath)
    {
        // Stopping first means a new path leaves only the new track playing, while the same path
        // restarts its first pooled instance because reuse is allowed.
        StopBGM();
        PlaySound(eTYPE.BGM, _strPath, getVolume_bgm, true, true);
    }

    public void StopBGM()
    {
        StopSound(eTYPE.BGM);
    }
    #endregion

    #region 효과음 사운드 관련
    public float getVolume_effect { get { return m_volume_effect; } }

    /// 버튼 사운드
    public void PlayBtnSound()
    {
        // A zero or negative effect volume mutes button clicks by skipping playback entirely.
        if (getVolume_effect <= 0)
            return;
        PlaySound(SoundMgr.eTYPE.EFFECT_SOUND, m_buttonSoundPath, getVolume_effect, false, true);
    }

    // 게임 key 사운드
    public void PlaySoundKey()
    {
        if (getVolume_effect <= 0)
            return;
        PlaySound(SoundMgr.eTYPE.EFFECT_SOUND, m_keySoundPath, getVolume_effect, false, true);
    }

    public void SetVolume_effect(float fVolume, bool _isSave = false)
    {
        // No pooled effect instance is updated here; later effect calls pass the new stored value.
        m_volume_effect = fVolume;

        if (true == _isSave)
        {
            PlayerPrefs.SetFloat("sound", fVolume);
            PlayerPrefs.Save();
        }
    }

    public Sound PlayEffectSound(string _path)
    {
        if (getVolume_effect <= 0)
            return null;

        // Reuse is off, so a call takes an inactive pooled instance for this path or creates
        // another.
        return PlaySound(SoundMgr.eTYPE.EFFECT_SOUND, _path, getVolume_effect, false, false);
    }

    public Sound PlayEffectSound(string _path, float _volume)
    {
        if (getVolume_effect <= 0)
            return null;

        // The stored effect volume only gates playback here; the given _volume is what is passed
        // to PlaySound.
        if (_volume <= 0)
            return null;

        return PlaySound(SoundMgr.eTYPE.EFFECT_SOUND, _path, _volume, false, false);
    }

    #endregion

};
