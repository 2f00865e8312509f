/*
 * Plays sound effects and background music through pooled Unity AudioSource children. Clips are
 * loaded from the audio asset bundle by enum name and cached per enum value. Awake builds two SFX
 * and two music sources. PlaySFX takes an idle SFX source or a short-lived overflow one, while
 * PlayBGMusic crossfades from the last music source to an idle one with DOTween. The fade
 * callbacks share two fields pointing at the sources currently fading out and in, so one fade in
 * each direction is tracked at a time. The enable flags are read from the PlayerPrefs keys
 * "sound_enabled" and "music_enabled" on every play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RYSoundManager : MonoBehaviour
{
    /// <summary>
    /// Set by Awake and by SharedInstance; the latest Awake wins.
    /// </summary>
    private static RYSoundManager m_GlobalRef;

    /// <summary>
    /// The music source started most recently; PlayBGMusic passes it to PlayMusic as the source to
    /// fade out on the next call.
    /// </summary>
    private AudioSource m_lastPlayedMusicSource;

    /// <summary>
    /// Target of the fade-out tween callbacks; FadeOutMusic stops the previous target before
    /// replacing it.
    /// </summary>
    private AudioSource m_audioSourceToFadeOut;

    /// <summary>
    /// Target of FadeInTweenUpdate, replaced by each FadeInMusic call.
    /// </summary>
    private AudioSource m_audioSourceToFadeIn;

    /// <summary>
    /// Starting size of each pool, and the count a list must exceed before CleanUpAudioSources
    /// trims it.
    /// </summary>
    private int m_maxAudioSources = 2;

    /// <summary>
    /// Seconds taken by both crossfade tweens.
    /// </summary>
    private float m_fadeDuration = 1.2f;

    /// <summary>
    /// Music clip cache keyed by the enum's int value. LoadSound's result is stored even when null,
    /// so a failed load stays cached and is not retried.
    /// </summary>
    private Dictionary<int, object> m_musicList = new Dictionary<int, object>();

    [SerializeField]
    private Dictionary<int, object> m_SFXSoundList = new Dictionary<int, object>();

    /// <summary>
    /// Pool of SFX sources, held as object and cast to AudioSource on use; it grows only when
    /// PlaySFX keeps a looping overflow source.
    /// </summary>
    private List<object> m_audioSoucesSFXList = new List<object>();

    /// <summary>
    /// Music pool; GetIdleAudioSource appends a new source here whenever every one is busy, so
    /// overlapping crossfades can grow it.
    /// </summary>
    private List<object> m_audioSoucesMUSICList = new List<object>();

    /// <summary>
    /// Overflow SFX sources created while the pool is busy; PlaySFX takes each one off this list
    /// right after starting it.
    /// </summary>
    private List<object> m_audioSoucesExtraSfxList = new List<object>();
    /// <summary>
    /// Format string for bundle asset names, filled in Awake; an enum member's name becomes that
    /// name plus ".mp3".
    /// </summary>
    private string audioPath = string.Empty;

    void Awake()
    {
        m_GlobalRef = this;
        // Both pools are created before the unmute calls below, which only act on sources that
        // already exist.
        InitializeAudioSource(m_maxAudioSources,m_maxAudioSources);
        audioPath = "{0}.mp3";
        var musicState = true;
        if (musicState)
        {
            UnMuteBGMusic();
        }

        var sfxState = true;
        if (sfxState)
        {
            UnMuteSFXSound();
        }
        else
        {
            MuteSFXSound();
        }
    }

    /// <summary>
    /// Music clips are loaded once and cached, even when null. For SFX, a cache hit returns at
    /// once. Otherwise the clip is loaded and cached when non-null, except sx_signaturetune_01. The
    /// clip is then returned from the cache or straight from the load, so that one member is loaded
    /// anew on every request.
    /// </summary>
    private AudioClip getAudioClip(AudioClips inAudioClip, bool isSFX)
    {
        AudioClip audioClip = null;
        if (!isSFX)
        {
            if (!m_musicList.ContainsKey((int)inAudioClip))
            {
                m_musicList.Add((int)inAudioClip, LoadSound(string.Format(audioPath, inAudioClip.ToString())));
            }
		    audioClip = (AudioClip)m_musicList[(int)inAudioClip];
        }
        else
        {
            if (m_SFXSoundList != null && m_SFXSoundList.ContainsKey((int)inAudioClip))
            {
                audioClip = (AudioClip)m_SFXSoundList[(int)inAudioClip];
            }
            else
            {
                object obj = LoadSound(string.Format(audioPath, inAudioClip.ToString()));
                //Added for ticket of O.G. Sound issue
                if (!m_SFXSoundList.ContainsKey((int)inAudioClip) && obj != null && inAudioClip != AudioClips.sx_signaturetune_01)
                {
                    m_SFXSoundList.Add((int)inAudioClip,obj);
                }

                // After the add above, this holds exactly when the clip was cached; otherwise the
                // uncached load result, possibly null, is used.
                if(m_SFXSoundList != null && m_SFXSoundList.Count > 0 && m_SFXSoundList.ContainsKey((int)inAudioClip) && inAudioClip != AudioClips.sx_signaturetune_01)
                {
                    audioClip = (AudioClip)m_SFXSoundList[(int)inAudioClip];
                }
                else
                {
                    if(obj != null)
                        audioClip = (AudioClip)obj;

                }

            }

        }

        return audioClip;
    }

    /// <summary>
    /// Fills the same caches getAudioClip reads without returning a clip; the SFX branch loads from
    /// the bundle even when the clip is already cached.
    /// </summary>
    private void LoadAudioClipFromResource(AudioClips inAudioClip, bool isSFX){
        if (!isSFX)
        {
            if (!m_musicList.ContainsKey((int)inAudioClip))
            {
                m_musicList.Add((int)inAudioClip, LoadSound(string.Format(audioPath, inAudioClip.ToString())));
            }
        }
        else
        {
            object obj = LoadSound(string.Format(audioPath, inAudioClip.ToString()));
            //Added for ticket of O.G. Sound issue
            if (!m_SFXSoundList.ContainsKey((int)inAudioClip) && obj != null && inAudioClip != AudioClips.sx_signaturetune_01)
            {
                m_SFXSoundList.Add((int)inAudioClip, obj);
            }
        }
    }

    /// <summary>
    /// Asks the asset bundle manager for the named asset in the audio bundle; callers cast the
    /// result to AudioClip.
    /// </summary>
    private object LoadSound(string path){
        object returnVal = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eAudioAssetBundle, path);

        return returnVal;
    }

    private void InitializeAudioSource(int initialSFXCount, int initialMusicCount){
        for (int i = 0; i < initialSFXCount; i++)
        {
            m_audioSoucesSFXList.Add(CreateAudioSource("AudioSourceSFX_" + i));
        }
        for (int i = 0; i < initialMusicCount; i++)
        {
            m_audioSoucesMUSICList.Add(CreateAudioSource("AudioSourceMUSIC_" + i));
        }

    }

    /// <summary>
    /// Each source lives on its own child GameObject of this manager, so destroying that object
    /// frees the source.
    /// </summary>
    private AudioSource CreateAudioSource(string audioSourceName){
        GameObject go = new GameObject
        {
            name = audioSourceName
        };
        go.transform.SetParent(transform);

        var source = go.AddComponent<AudioSource>();
        return source;
    }

    /// <summary>
    /// Matches by clip name against the enum member's name and loads nothing. An exception on any
    /// source, such as one with no clip, is swallowed and the scan continues.
    /// </summary>
    public bool IsBGMusicPlaying(AudioClips clip){
        bool isPlaying = false;
        for (int i = 0; i < m_audioSoucesMUSICList.Count; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesMUSICList[i];
            try
            {
                if (audioSource.isPlaying && audioSource.clip.name == clip.ToString())
                {
                    isPlaying = true;
                    break;
                }
            }
            catch
            { }
        }

        return isPlaying;
    
	}

    /// <summary>
    /// Returns the first source in the list that is not playing. If every one is busy, a new
    /// "AudioSource_EXTRA" child is created. With shouldCleanUp it goes on the extra SFX list for
    /// PlaySFX to dispose of; otherwise it is appended to the given list for reuse. The result is
    /// never null.
    /// </summary>
    private AudioSource GetIdleAudioSource(List<object> audioSoucesList, bool shouldCleanUp = false){
        var count = audioSoucesList.Count;
        for (int i = 0; i < count; i++)
        {
            AudioSource audioSource = (AudioSource)audioSoucesList[i];
            if (!audioSource.isPlaying)
            {
                return audioSource;
            }
        }

        var newAudioSource = CreateAudioSource("AudioSource_EXTRA");
        if(shouldCleanUp){
            m_audioSoucesExtraSfxList.Add(newAudioSource);
        }else{
            audioSoucesList.Add(newAudioSource);
        }
        return newAudioSource;
    }

    /// <summary>
    /// Walks from the end down to indexNumber, so RemoveAt never shifts an index still to be
    /// visited, and removes and destroys each idle source. For example, count 4 and indexNumber 2
    /// checks indices 3 and 2 and leaves 0 and 1.
    /// </summary>
    void CleanUpAudioSources(List<object> audioSoucesList, int indexNumber){
        var count = audioSoucesList.Count;
        if (count > m_maxAudioSources)
        {
            for (int i = count - 1; i >= indexNumber; i--)
            {
                AudioSource audioSource = (AudioSource)audioSoucesList[i];
                if (!audioSource.isPlaying)
                {
                    audioSoucesList.RemoveAt(i);
                    Destroy(audioSource.gameObject);
                }
            }
        }
    }

    private void PlayMusic(AudioClip currentClip, float volume, AudioSource sourceToFadIn,AudioSource sourceToFadeOut = null){
        // A previous source that has already stopped needs no fade.
        if (sourceToFadeOut != null && sourceToFadeOut.isPlaying)
        {
            FadeOutMusic(sourceToFadeOut);
        }

        // Stopping first makes the source restart from the start of the new clip.
        if (sourceToFadIn.isPlaying)
        {
            sourceToFadIn.Stop();
        }

        sourceToFadIn.clip = currentClip;
        // Starts silent so FadeInMusic ramps from 0 to the target volume; music started here
        // always loops.
        sourceToFadIn.volume = 0;
        sourceToFadIn.pitch = 1;
        sourceToFadIn.loop = true;

        m_lastPlayedMusicSource = sourceToFadIn;
        sourceToFadIn.Play();

        FadeInMusic(sourceToFadIn, volume);
    }

    private void FadeOutMusic(AudioSource sourceToFadeOut){
        // Only one fade-out is tracked, so an earlier one still running is cut off by stopping its
        // source at once.
        if (m_audioSourceToFadeOut != null){
            m_audioSourceToFadeOut.Stop();
        }
        m_audioSourceToFadeOut = sourceToFadeOut;
        m_audioSourceToFadeOut.gameObject.transform.DOKill(false);
        // Tweens the volume from its current value to 0 over m_fadeDuration (1.2 s), then stops
        // the source.
        DOVirtual.Float(sourceToFadeOut.volume, (0), m_fadeDuration, FadeOutTweenUpdate)
                         .OnComplete(FadeOutTweenComplete);
    }

    private void FadeOutTweenUpdate(float val)
    {
        m_audioSourceToFadeOut.volume = val;
    }

    private void FadeOutTweenComplete(){
        m_audioSourceToFadeOut.Stop();
    }

    /// <summary>
    /// Ramps the new source from its current volume, 0 after PlayMusic, to the target over the same
    /// 1.2 s, so the two sources crossfade.
    /// </summary>
    private void FadeInMusic(AudioSource sourceToFadeIn, float volume){
        m_audioSourceToFadeIn = sourceToFadeIn;
        DOVirtual.Float(sourceToFadeIn.volume, (volume), m_fadeDuration, FadeInTweenUpdate);
    }

    private void FadeInTweenUpdate(float val)
    {
        m_audioSourceToFadeIn.volume = val;
    }

    /// <summary>
    /// Coroutine that moves the volume linearly from its starting value to toVal over lerpDuration
    /// seconds and optionally stops the source at the end. If lerpDuration is zero or less, the
    /// loop is skipped and the volume is left unchanged.
    /// </summary>
    IEnumerator FadeInOut(AudioSource source, float toVal, bool shouldStop, float lerpDuration){
        float curentLerpTime = 0;
        float fromVal = source.volume;
        while (curentLerpTime < lerpDuration)
        {
            curentLerpTime += Time.deltaTime;

            // Clamping makes the last step land exactly on toVal. With from 0.6, to 0 and duration
            // 1.2, for example, the volume is 0.3 at 0.6 s.
            if (curentLerpTime >= lerpDuration)
            {
                curentLerpTime = lerpDuration;
            }
            float percentage = curentLerpTime / lerpDuration;
            source.volume = Mathf.Lerp(fromVal, toVal, percentage);
            yield return null;
        }
        if (shouldStop)
        {
            source.Stop();
        }
    }

    /// <summary>
    /// Lazily builds the manager on a new "SoundManager" object under the utility controller when
    /// no instance exists yet.
    /// </summary>
    public static RYSoundManager SharedInstance()
    {
        if (m_GlobalRef == null)
        {
            GameObject controller = RYUtilityManagerController.GetController();
            GameObject obj = new GameObject("SoundManager");
            obj.transform.SetParent(controller.transform);
            m_GlobalRef = obj.AddComponent<RYSoundManager>();
        }

        return m_GlobalRef;
    }

    public bool IsSFXPlaying(AudioClips inAudioClip){
        // Goes through getAudioClip, which may load and cache the clip. It then compares that clip
        // by reference with each playing source, first in the pool and then in the extra list.
        AudioClip clip = getAudioClip(inAudioClip, true);

        //Check if clip sent is already playing.
        bool isPlaying = false;

        if (m_audioSoucesSFXList != null)
        {
            for (int i = 0; i < m_audioSoucesSFXList.Count; i++)
            {
                AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];
                if (audioSource.isPlaying && audioSource.clip == clip)
                {
                    isPlaying = true;
                    break;
                }
            }
        }

        if (!isPlaying && m_audioSoucesExtraSfxList != null)
        {
            for (int i = 0; i < m_audioSoucesExtraSfxList.Count; i++)
            {
                AudioSource audioSource = (AudioSource)m_audioSoucesExtraSfxList[i];
                if (audioSource.isPlaying && audioSource.clip == clip)
                {
                    isPlaying = true;
                    break;
                }
            }
        }

        return isPlaying;
    }

    public void PlaySFX(AudioClips inAudioClip, bool shouldRepeat = false, float delay = 0.0f, float volume = 1.0f, float pitch = 1.0f) {
        // Any value but 0, or a missing key, counts as on.
        var isOn = PlayerPrefs.GetInt("sound_enabled", 1) == 0 ? false : true;
        if (isOn)
        {
            AudioClip clip = getAudioClip(inAudioClip, true);

            // With shouldCleanUp true, an overflow source lands on the extra list, which the block
            // below checks.
            AudioSource audioSource = GetIdleAudioSource(m_audioSoucesSFXList, true);
            if (audioSource != null)
            {
                audioSource.loop = shouldRepeat;
                audioSource.clip = clip;
                audioSource.volume = volume;
                audioSource.pitch = pitch;
                // Exactly 1, the default, means use the configured volume: 1 is replaced by the
                // config value, while 0.5, for example, is kept as given.
                if (volume == 1f)
                {
                    audioSource.volume = RYConfigManager.SharedInstance().getVolumeFromConfig(inAudioClip);
                }
                audioSource.PlayDelayed(delay);

                // An overflow source is taken off the extra list. A looping one joins the SFX pool
                // so it keeps playing and can be stopped; any other is destroyed once the delay
                // plus the clip length has elapsed.
                if (m_audioSoucesExtraSfxList.Contains(audioSource))
                {
                    m_audioSoucesExtraSfxList.Remove(audioSource);

                    if (shouldRepeat)
                    {
                        m_audioSoucesSFXList.Add(audioSource);
                    }
                    else
                    {
                        Destroy(audioSource.gameObject, delay + clip.length);
                    }
                }
          
            }
        
        }
    }

    /// <summary>
    /// Includes looping overflow sources, which PlaySFX moves into the pool.
    /// </summary>
    public void StopLoopedSFX()
    {
        var count = m_audioSoucesSFXList.Count;
        for (int i = 0; i < count; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];
            if (audioSource.loop)
            {
                audioSource.Stop();
            }
        }
    }

    /// <summary>
    /// Reaches only the pool. Non-looping overflow sources, which leave every list in PlaySFX, play
    /// on to their end.
    /// </summary>
    public void StopSFXSound(){
        var count = m_audioSoucesSFXList.Count;
        for (int i = 0; i < count; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }
    }


    /// <summary>
    /// The mute flag stays on each pooled source, but a source created later starts unmuted.
    /// </summary>
    public void MuteSFXSound(){
        var count = m_audioSoucesSFXList.Count;
        for (int i = 0; i < count; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];
            audioSource.mute = true;
        }
    }

    public void UnMuteSFXSound(){
        var count = m_audioSoucesSFXList.Count;
        for (int i = 0; i < count; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];
            audioSource.mute = false;
        }
    }

    /// <summary>
    /// Pausing keeps each source's playback position, and ResumeSFXSound continues from it.
    /// </summary>
    public void PauseSFXSound()
    {
        var count = m_audioSoucesSFXList.Count;
        for (int i = 0; i < count; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];
            audioSource.Pause();
        }
    }

    public void ResumeSFXSound()
    {
        var count = m_audioSoucesSFXList.Count;
        for (int i = 0; i < count; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];
            audioSource.UnPause();
        }
    }

    /// <summary>
    /// Does nothing while "music_enabled" is 0, and the volume argument is replaced by the
    /// configured one. Suppose A is playing: a call picks idle B and fades A out. A second call
    /// within 1.2 s finds A and B both playing, so it adds C to the pool, stops A at once and fades
    /// B out.
    /// </summary>
    public void PlayBGMusic(AudioClips inAudioClip,bool shouldRepeat = false,float delay = 0.0f,float volume = 0.6f)
    {
        var isOn = PlayerPrefs.GetInt ("music_enabled", 1) == 0 ? false : true;
        float v = volume;
        if (isOn)
        {
            AudioClip clip = getAudioClip(inAudioClip, false);
            AudioSource audioSource = GetIdleAudioSource(m_audioSoucesMUSICList,false);
            v = RYConfigManager.SharedInstance().getVolumeFromConfig(inAudioClip);
            PlayMusic(clip,v,audioSource,m_lastPlayedMusicSource);
            m_lastPlayedMusicSource = audioSource;
        }
    }

    /// <summary>
    /// True when the most recently started music source holds this clip, whether or not it is still
    /// playing.
    /// </summary>
    private bool isClipPlaying(AudioClip currentClip){
        bool isCurrentClipPlaying = false;
        if(m_lastPlayedMusicSource != null && m_lastPlayedMusicSource.clip == currentClip){
            isCurrentClipPlaying = true;
        }

        return isCurrentClipPlaying;
    }



    /// <summary>
    /// Stops each playing source at once, with no fade.
    /// </summary>
    public void StopAllBGMusic()
    {
        var count = m_audioSoucesMUSICList.Count;
        for (int i = 0; i < count; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesMUSICList[i];
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }
    }

    public void UnMuteBGMusic(){
        var count = m_audioSoucesMUSICList.Count;
        for (int i = 0; i < count; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesMUSICList[i];
            audioSource.mute = false;
        }
    }

	/// <summary>
	/// Acts on every music source, including those added during overlapping crossfades.
	/// </summary>
	public void PauseBGMusic()
	{
		var count = m_audioSoucesMUSICList.Count;
		for (int i = 0; i < count; i++)
		{
			AudioSource audioSource = (AudioSource)m_audioSoucesMUSICList[i];
            audioSource.Pause();
		}
	}

	public void ResumeBGMusic()
	{
		var count = m_audioSoucesMUSICList.Count;
		for (int i = 0; i < count; i++)
		{
			AudioSource audioSource = (AudioSource)m_audioSoucesMUSICList[i];
			audioSource.UnPause();
		}
	}

    /// <summary>
    /// Empties only the SFX clip cache. Sources keep their current clips, and the next request
    /// loads again from the bundle.
    /// </summary>
    public void CleareAllSFX()
    {
        m_SFXSoundList.Clear();
    }

    /// <summary>
    /// Reads the same key PlayBGMusic checks; a missing key counts as on.
    /// </summary>
    public bool IsMusicOn()
    {
        var isOn = PlayerPrefs.GetInt("music_enabled", 1) == 0 ? false : true;

        return isOn;
    }

    public bool IsSFXOn()
    {
        var isOn = PlayerPrefs.GetInt("sound_enabled", 1) == 0 ? false : true;

        return isOn;
    }
}
