using UnityEngine;

namespace DorvaRo
{
	public enum EntityType
	{
		Stage,
		Empty,
		UITexture,
		TTexture,
		SyncGameObject,
		StageObject,
		Missile,
		InCompleteShadow,
		Effect,
		Coin,
		CameraPath,
		BlackCover,
		AnimationMissile,
	}

	public delegate void LoadFinishCallback(BaseLoaderCallbackParam param);

	/// <summary>
	/// Hands out entity ids and removes the entities of the scene by id or on leaving the scene.
	/// The entities are components, so the engine updates them itself.
	/// </summary>
	public class EntityMgr
	{
		private int _lastID;

		public void OnStart()
		{
			_lastID = 0;
		}

		public void OnInit()
		{
		}

		public void OnUpdate()
		{
		}

		public int CreateID()
		{
			return ++_lastID;
		}

		public void DeleteEntity(int id)
		{
			foreach (BaseEntity entity in Object.FindObjectsOfType<BaseEntity>()) {
				if (entity.baseEntityData.id == id)
					Object.Destroy(entity.gameObject);
			}
		}

		public void LeaveScene()
		{
			foreach (BaseEntity entity in Object.FindObjectsOfType<BaseEntity>()) {
				if (entity.baseEntityData.isUnloadOnSwitchScene) {
					entity.OnLeaveScene();
					Object.Destroy(entity.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Loading progress of a stage; nothing reads it yet.
	/// </summary>
	public class LoadingPercentMgr
	{
	}

	public class SysUtil
	{
		public static float TickToMilliSec(long ticks)
		{
			return ticks / (float)System.TimeSpan.TicksPerMillisecond;
		}

		public static float MilliSecToFps(float milliSec)
		{
			return milliSec > 0f ? 1000f / milliSec : 0f;
		}
	}
}
