// Stand-in for the Unity engine (UnityEngine.QualitySettings, QualityLevel): the chosen level and settings are kept.
namespace UnityEngine
{
    public enum QualityLevel { Fastest = 0, Fast = 1, Simple = 2, Good = 3, Beautiful = 4, Fantastic = 5 }

    public static class QualitySettings
    {
        static readonly string[] levelNames = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        static int level = (int)QualityLevel.Good;

        public static string[] names { get { return (string[])levelNames.Clone(); } }

        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; } = 1;

        public static int GetQualityLevel() { return level; }

        // Out-of-range levels are clamped to the defined ones.
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = Mathf.Clamp(index, 0, levelNames.Length - 1);
        }
    }
}
