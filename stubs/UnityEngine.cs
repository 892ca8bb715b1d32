// Stand-in for the Unity engine, not the engine: only the members that src/ and example/ call.
// The loaded scene is a list of GameObjects; LoadScene empties it and says which scene it loaded.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
  public class Object
  {
    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

    public static T[] FindObjectsOfType<T>() where T : Object =>
      SceneManager.scene.SelectMany(o => o.components).OfType<T>().ToArray();
  }

  public class GameObject : Object
  {
    internal readonly List<Component> components = new List<Component>();
    public bool activeSelf { get; private set; } = true;

    public GameObject() => SceneManager.scene.Add(this);

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
      var component = (Component)Activator.CreateInstance(type);
      component.gameObject = this;
      components.Add(component);
      return component;
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }

    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
  }

  public class MonoBehaviour : Component
  {
    public static void print(object message) => Debug.Log(message);
  }

  /// <summary>main is the first camera in the loaded scene.</summary>
  public class Camera : Component
  {
    public static Camera main => FindObjectOfType<Camera>();
  }

  public enum KeyCode { None, Escape }

  public static class Input
  {
    /// <summary>The key the host released in this frame.</summary>
    public static KeyCode keyUp;

    public static bool GetKeyUp(KeyCode key) => key == keyUp;
  }

  public static class Debug
  {
    public static void Log(object message) => Console.WriteLine(message);
  }
}

namespace UnityEngine.SceneManagement
{
  public static class SceneManager
  {
    internal static readonly List<GameObject> scene = new List<GameObject>();

    public static void LoadScene(string sceneName)
    {
      scene.Clear();
      Debug.Log("loaded scene " + sceneName);
    }
  }
}

namespace UnityEngine.Events
{
  public delegate void UnityAction();

  public class UnityEvent
  {
    event UnityAction listeners;

    public void AddListener(UnityAction call) => listeners += call;

    public void Invoke() => listeners?.Invoke();
  }
}

namespace UnityEngine.UI
{
  public class Button : Component
  {
    public UnityEvent onClick = new UnityEvent();
  }

  public class Text : Component { }
}
