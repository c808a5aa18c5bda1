// Stand-in for the Unity engine (UnityEngine): time, saved preferences, the console, the application,
// scene loading, sound, animation and cameras. Sound has no device here: a source only keeps its state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum KeyCode { None, Escape }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel { get { return Engine.scene.buildIndex; } }

        /// <summary>
        /// Only prints the address, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }

        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }

        /// <summary>progress waits at 0.9 for a frame, then the scene loads.</summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.Request(index, operation);
            return operation;
        }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class WWW
    {
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public void Play() { }

        public void PlayOneShot(AudioClip clip) { }
    }

    public class CanvasGroup : Component { }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }
    }

    public enum AvatarIKGoal { RightHand }

    /// <summary>Each frame an enabled animator gives its object's scripts the IK pass (OnAnimatorIK).</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<AvatarIKGoal, float> positionWeights = new Dictionary<AvatarIKGoal, float>(), rotationWeights = new Dictionary<AvatarIKGoal, float>();
        readonly Dictionary<AvatarIKGoal, Vector3> positions = new Dictionary<AvatarIKGoal, Vector3>();
        readonly Dictionary<AvatarIKGoal, Quaternion> rotations = new Dictionary<AvatarIKGoal, Quaternion>();

        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { positionWeights[goal] = value; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { rotationWeights[goal] = value; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { positions[goal] = goalPosition; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { rotations[goal] = goalRotation; }
        /// <summary>
        /// Gives the last position set, or a zero vector when none was set, while Unity's animator
        /// reports the goal from the current pose.
        /// </summary>
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return positions.GetValueOrDefault(goal); }
        public float GetIKPositionWeight(AvatarIKGoal goal) { return positionWeights.GetValueOrDefault(goal); }
    }

    public class HeaderAttribute : Attribute
    {
        public int order;

        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    /// <summary>A load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.Request(sceneBuildIndex, null); }

        public static void LoadScene(string sceneName) { LoadScene(Engine.IndexOf(sceneName)); }

        public static Scene GetActiveScene() { return Engine.scene; }
    }
}
