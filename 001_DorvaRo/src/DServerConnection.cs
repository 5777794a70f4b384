/*
 * Provides a lazily created, scene-persistent singleton connection that either forwards requests
 * to the base connection or, in offline mode, answers them locally from callbacks registered
 * against URL regex patterns. Awake schedules OnTick to run repeatedly, and OnTick raises the Tick
 * event. Offline replies are delivered by a one-shot Tick handler, so the callback's body is
 * processed on a later tick instead of inside SendRequest. Init must run before serverMap is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using DorvaRo;

public class DServerConnection : DefaultServerConnection{
   
    /// <summary>
    /// Backing field for instance; stays null until the first access.
    /// </summary>
    private static DServerConnection _instance = null;

    /// <summary>
    /// Receives the requested URL and its parameters and returns the response body text, which is
    /// then processed like a server reply.
    /// </summary>
    public delegate string OfflineRequestResponseCallback(string url, IDictionary<string,string> requestParams = null);
    public event EventHandler Tick;


    // store the key as server name, value as URL matches the server
    private Dictionary<string,string> _serverMap;
    public string currentResourceServerUri;
    public string currentUserServerUri;
    /// <summary>
    /// Only read in SendRequest; while false, every request goes to the base connection.
    /// </summary>
    bool offlineMode = false;
    /// <summary>
    /// Keys are regex patterns, not literal URLs; see SearchFinalURLOfflineMatch.
    /// </summary>
    Dictionary<string,OfflineRequestResponseCallback> offlineURLMapping = new Dictionary<string, OfflineRequestResponseCallback>();

    public Dictionary<string, string> serverMap{
        get { return _serverMap;}
    }

    public string currentServerName{
        get;set;
    }

    public void Init(){
        // serverMap returns null until this line has run.
        _serverMap = new Dictionary<string, string>();
        currentResourceServerUri = SysDef.HTTP_RESOURCE_SERVER_URL+SysDef.RESOURCE_SERVER_GATEWAY;
    }

    private void Awake(){
        // CheckRequest is invoked by name every 2 seconds from the start, and OnTick at a very
        // short interval to drive Tick.
        InvokeRepeating("CheckRequest",0.0f,2);
        InvokeRepeating("OnTick",0.001f,0.001f);
    }

    private DServerConnection()
    {
    }

    public static DServerConnection instance
    {
        get
        {
            if (_instance == null)
            {
                // Unity components cannot be built with new, so the instance is made by adding the
                // component to a new GameObject kept across scene loads.
                GameObject go = new GameObject("DServerConnection");
                DontDestroyOnLoad(go);

                _instance = go.AddComponent<DServerConnection>();

            }

            return _instance;
        }
    }

    /// <summary>
    /// Needs instance to have been created first, since _instance is dereferenced; the next access
    /// builds a fresh object.
    /// </summary>
    public static void ClearInstance()
    {
        UnityEngine.Object.Destroy(_instance.gameObject);
        _instance = null;
    }

    #region offline support
    public bool OfflineMode {
        get { return offlineMode; }
        set { this.offlineMode = value; }
    }

    public override void SendRequest<T>(string url, IDictionary<string, string> dic = null, 
        DRequestMethodType method = DRequestMethodType.GET, Action<T> completeCallBack = null, ErrorCallBack errorCallBack = null, 
        bool screenLoadingFlag = true, bool retryFlag = true, bool screenLoadingBlackFlag = true) {
        // The pattern search runs even when offline mode is off.
        string urlOfflineMatch = SearchFinalURLOfflineMatch (url);
        if(offlineMode && urlOfflineMatch != null)
        {
            // Declared as null first so the lambda can refer to itself when unsubscribing.
            EventHandler invokeOnceTick = null;
            invokeOnceTick = (sender,e  ) => {

                ProcessReceivedBody<T>(offlineURLMapping[urlOfflineMatch](url,dic),false,completeCallBack,errorCallBack,null);

                // Removing itself makes each offline reply fire exactly once.
                Tick -= invokeOnceTick;
            };
            Tick += invokeOnceTick;
        }

      
        else base.SendRequest<T> (url, dic , method, completeCallBack, errorCallBack, screenLoadingFlag, retryFlag, screenLoadingBlackFlag) ;
    }
    #endregion

    /// <summary>
    /// Mojing offline process
    /// </summary>
    /// <returns>The registered URL pattern that matches, or null.</returns>
    /// <param name="finalURL">Final URL.</param>
    #region MOJING offline process
    protected String SearchFinalURLOfflineMatch(string finalURL) {

        foreach(var currKey in offlineURLMapping.Keys) {
            if(new Regex(currKey).IsMatch(finalURL)) {
                return currKey;
            }
        }
        return null;
    }
    #endregion

    #region mojing compatibility mode
    public void RegisterOfflineURL(string url, OfflineRequestResponseCallback requestResponseCallback) {
        // Registering the same pattern again replaces its callback.
        offlineURLMapping [url] = requestResponseCallback;
    }

    public void UnregisterOfflineURL(string url) {
        // Compares the exact pattern string, not a regex match against a URL.
        if(!IsURLRegistredAsOffline(url)){
            throw new ArgumentException("Not registred","url");
        }
        offlineURLMapping.Remove (url);
    }

    public bool IsURLRegistredAsOffline(string url){
        return offlineURLMapping.ContainsKey (url);
    }
        
    private void OnTick () {
        // An event with no subscribers is null, so it is checked before raising.
        if(Tick!=null)Tick (this,EventArgs.Empty);
    }
    #endregion
}
