/*
 * Plays a named sound at this object's position through an AudioEmitter that it adds to itself.
 * Start calls OnInit, which loads the audio event from a bundle through the audio manager. The
 * load callback applies the stored distances and loop flag, then plays if asked. InitAudioData
 * must run before Start for its values to be used.
 */
using UnityEngine;
using System.Collections;
using PelleLix;
using DorvaRo;

public  class SceneAudioEntity : BaseEntity {
    public string _audioName;               //音效名字
    public bool   _isSync;                  //是否异步加载
    public bool   _isPlayAtStart;           //是否开始的时候就播放
    public float  _minDistance;             //衰减开始距离
    public float  _maxDistance = 1f;      //衰减结束距离
    public bool   _isLoop;                  //是否循环
    private AudioEmitter   _audioEmitter;
    private GameObject     _audioListenerObject;
    private AudioEvent     _audioEvent;
    private int            _loadId;

    public void Start() {
        OnInit(null);
    }

    /// <summary>
    /// 单独创建音效生成物体时用此方法初始化
    /// </summary>
    /// <param name="audioName">加载哪个音效</param>
    /// <param name="minDistance">循环衰减开始距离</param>
    /// <param name="maxDistance">循环衰减结束距离</param>
    public void InitAudioData(string audioName, float minDistance, float maxDistance, bool isSyncLoad = false, bool isPlayAtStart = true, bool isLoop = false) {
        _audioName = audioName;
        _isSync = isSyncLoad;
        _isPlayAtStart = isPlayAtStart;
        _minDistance = minDistance;
        _maxDistance = maxDistance;
        _isLoop = isLoop;
    }

    public override void OnInit(BaseModel model) {
        base.OnInit(model);
        OnLoad();
    }

    public override void OnLoad() {
        base.OnLoad();
        // With no App instance, nothing is added or loaded, so PlayAudio stays a no-op.
        if(App.Instance == null)
            return;

        // Each OnLoad call adds its own AudioEmitter component, and only the latest one is kept in
        // _audioEmitter.
        _audioEmitter = gameObject.AddComponent<AudioEmitter>();
        _audioEmitter.m_PlayMode = AudioEmitter.PlayMode.Stack;
        _audioEmitter.m_PlayAtStart = true;
        App.AudioMgr.LoadAudioFromBundle(_audioName, _isSync, (AudioEvent loadAudioEvent)=> {
            _audioEvent = loadAudioEvent;
            _audioEvent.m_MinDistance = _minDistance;
            _audioEvent.m_MaxDistance = _maxDistance;
            _audioEvent.m_Loop = _isLoop;
            _audioEmitter.m_AudioEvent = _audioEvent;

            // The explicit Play follows _isPlayAtStart. A false value leaves playback to
            // PlayAudio.
            if(_isPlayAtStart)
                _audioEmitter.Play(_audioEvent);
        });
    }

    /// <summary>
    /// 手动调用
    /// </summary>
    public void PlayAudio() {
        // Until the bundle load completes, _audioEvent is null and the call does nothing.
        if(_audioEvent != null)
            _audioEmitter.Play(_audioEvent);
    }
    public override void OnSpawn() {
        base.OnSpawn();
    }

    public override void OnDestroy() {
        base.OnDestroy();
    }

    public override void OnDisable() {
        base.OnDisable();
    }

    /// <summary>
    /// In the editor, the yellow sphere marks the attenuation start distance and the blue one the
    /// end distance.
    /// </summary>
    public void OnDrawGizmos() {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, _minDistance);
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, _maxDistance);
    }
}
