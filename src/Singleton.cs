using UnityEngine;

/// <summary>
/// Instance is the T already in the scene or, where there is none, one added to a new GameObject.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
  public static T Instance
  {
    get
    {
      T instance = FindObjectOfType<T>();
      if (instance == null)
      {
        instance = new GameObject().AddComponent<T>();
      }
      return instance;
    }
  }
}
