using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part for one screen. The argument names the scene, about or donate: it is
/// loaded and built as the editor would and started. Then each line of input clicks the button of
/// that field name, or releases Escape, and runs one frame.
/// </summary>
public static class Player
{
  public static void Main(string[] args)
  {
    Load(args[0]);
    for (string line; (line = Console.ReadLine()) != null;)
    {
      Step(line);
    }
  }

  public static MonoBehaviour Load(string scene)
  {
    SceneManager.LoadScene(scene);
    new GameObject().AddComponent<IAPManager>();
    var camera = new GameObject();
    camera.AddComponent<Camera>();
    var screen = (MonoBehaviour)camera.AddComponent(typeof(IAPManager).Assembly.GetType(scene));
    foreach (FieldInfo field in screen.GetType().GetFields())
    {
      var ui = new GameObject();
      ui.SetActive(field.Name != "t2");
      field.SetValue(screen, ui.AddComponent(field.FieldType));
    }
    Run("Start");
    return screen;
  }

  public static void Step(string line)
  {
    Input.keyUp = line == "Escape" ? KeyCode.Escape : KeyCode.None;
    MonoBehaviour screen = Camera.main?.GetComponent<MonoBehaviour>();
    (screen?.GetType().GetField(line)?.GetValue(screen) as Button)?.onClick.Invoke();
    Run("Update");
  }

  static void Run(string method)
  {
    foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
    {
      behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
  }
}
