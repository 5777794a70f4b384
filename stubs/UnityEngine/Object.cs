// Stand-in for the Unity engine (UnityEngine.Object): the base of engine objects.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }
}
