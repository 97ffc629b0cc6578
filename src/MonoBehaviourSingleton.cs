using UnityEngine;

/// <summary>
/// Singleton pattern
/// </summary>
/// <typeparam name="T">The singleton class that derives from this class</typeparam>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    /// <summary>
    /// Gets the instance of the singleton class.
    /// If instance is null, it will look for its corresponding GameObject inside the "SingletonContainer" GameObject.
    /// If the "SingletonContainer" GameObject is not found on the scene, it will also get instantiated with its corresponding GameObject
    /// </summary>
    /// <value>The instance.</value>
    public static T Instance {
        get {

            // If instance is null, look for its corresponding GameObject inside the scene
            if (_instance == null) {
                _instance = FindObjectOfType<T>();
            }

            // If still instance is null, look for "SingletonContainer" GameObject, if not found, create it.
            if (_instance == null) {
                var container = GameObject.Find("SingletonContainer");

                if (container == null) {
                    container = new GameObject("SingletonContainer");
                }

                // The container is kept across scene loads, so a singleton created here outlives
                // the scene that first asked for it.
                DontDestroyOnLoad(container);

                var go = new GameObject();
                _instance = go.AddComponent<T>();
                // The new object is named after the type T, so it can be found by name.
                go.name = typeof(T).Name;
                go.transform.parent = container.transform;
            }

            return _instance;
        }
    }
}
