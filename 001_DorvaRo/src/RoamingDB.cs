/*
 * Serializable classes describe a tour: scenes with an id, a cube or sphere image URL, hotspots
 * that point at another scene id, a title, a media URL and a view vector. RoamingDB holds one tour
 * and a state machine, publishes itself through a static field on Awake, and looks scenes up by
 * id.
 */
using System;


using System.Linq;

using UnityEngine;

using ICode;

using Horizon.Resource;



[Serializable]

public class bftour
{

    public string EnvironmentalSoundUrl;

    public string SceneName;

    public bftourScene[] scene;

}



[Serializable]

public class bftourScene

{

    public int id;

    public bftourSceneImage image;

    public bftourSceneHotspot[] hotspot;

    public string title;



    public string mediaUrl;

    public Vector3 view;

}



[Serializable]

public class bftourSceneImage

{

    public SkyBoxenum type = SkyBoxenum.sphere;
	public bftourSceneImageCube cube;
    public bftourSceneImageSphere sphere;

  

 }
	[Serializable]
	public class  bftourSceneImageCube 
	{
		public string url;
		 

 }

	[Serializable]
	public class bftourSceneImageSphere 
	{
		public string url;
		 

 }
 


[Serializable]

public class bftourSceneHotspot

{

    public int nextSceneId;

    public Vector3 position;

    public Vector3 rotation;

    public string showText;

}



/************************************************************************/

/* 环视场景信息/*

/************************************************************************/

public class RoamingDB : MonoBehaviour

{

    public bftour BFScenes;



    //加载进度信息的状态机

    public StateMachine m_StateMachine;



    /// <summary>
    /// Each Awake overwrites this, so the most recently awakened RoamingDB is the one reachable
    /// here.
    /// </summary>
    public static RoamingDB InstScene;



    private void Awake()

    {

        InstScene = this;

    }



    /// <summary>

    /// 获取场景信息

    /// </summary>

    /// <param name="id">场景编号</param>

    /// <returns>根据编号获得该场景信息</returns>

    public bftourScene GetSence(int id)

    {

        if (BFScenes != null)

        {

            // With duplicate ids, the first scene in the array wins; an unknown id or a null tour
            // returns null.
            bftourScene mScene = BFScenes.scene.Where(n => n.id == id).FirstOrDefault();

            if (mScene != null)

            {

                return mScene;

            }

        }

        return null;

    }





}
