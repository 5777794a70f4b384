/*
 * Keeps deactivated copies of objects grouped by the source object's name, so they can be handed
 * out and taken back instead of being created each time. AddToPool fills one list per name, and
 * each copy stays parented under the pool while idle. Awake stores the static instance, so
 * Instance is null until it has run.
 */
using UnityEngine;
using System.Collections.Generic;


namespace VRStandardAssets.Utils
{
	//利用对象池技术提高程序性能
public class BFObjectPool : MonoBehaviour {

	private static BFObjectPool _instance;

	public static BFObjectPool Instance
	{
		get { return _instance; }
	}

	//对象池,字典
	private Dictionary<string,List<GameObject>> _pool=new Dictionary<string, List<GameObject>>();


	//预设的相关数据
	private Dictionary<string ,GameObject > _prefabDic=new Dictionary<string, GameObject>();

	//初始化
	public void Awake()
	{
		_instance = this;
	}

	//添加预设到对象池中
	public void AddToPool(GameObject go, int count)
	{
		List<GameObject> temp = new List<GameObject>();
		for (int i =0; i < count; i++)
		{
			GameObject  item = GameObject.Instantiate(go) as GameObject;
			item.name = go.name;   // returns are keyed by the object's name, not the copy's "(Clone)" one
			item.transform.parent = this.transform;
			item.SetActive(false);
			temp.Add(item);
		}
		//SaveData
		_pool.Add(go.name,temp);
		go.SetActive(false);
		_prefabDic.Add(go.name,go);
	}

	//通过预设名称（游戏物体名称）从池中取出
	public GameObject GetGameObjectFromPoolByName(string goName)
	{
		// An empty pool gives null, but an unknown name throws at the lookup below.
		if (_pool.Count==0)
		{
			return null;
		}
		List<GameObject> temp= _pool[goName];
		//返回第一个对象，并从池中移除
		if (temp.Count>0)
		{
			GameObject go=temp[0];
			temp.RemoveAt(0);
			go.SetActive(true);
			go.transform.parent = null;
			return go;
		}
		return null;

	}


	//往池中归还对象
	public void ReturnGameObjectToPool(GameObject go)
	{
		if (_pool.Count==0)
		{
			return;
		}
		// The lookup uses the object's current name, so an object renamed after it was taken makes
		// this throw.
		List<GameObject> temp=_pool[go.name];
		temp.Add(go);
		go.SetActive(false);
		go.transform.parent = this.transform;

	}
}
}
