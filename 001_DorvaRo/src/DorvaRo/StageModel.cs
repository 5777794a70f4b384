using UnityEngine;

namespace DorvaRo
{
	/// <summary>
	/// What StageEntity loads and where it places it: the stage root by name, its scale (0 means 1)
	/// and local position, and after how many seconds the effect starts; loadFinish gets the id
	/// once the effect has been placed.
	/// </summary>
	public class StageModel : BaseModel
	{
		public int id;
		public string rootName;
		public float scale = 1f;
		public Vector3 position = Vector3.zero;
		public float startTime;
		public System.Action<int> loadFinish;
	}
}
