/*
 * Gives each component type T one shared instance. On first access, Instance uses an existing
 * scene object of type T, or instantiates a Resources prefab named after the type. Awake registers
 * the first instance and keeps its object across scene loads.
 */
using UnityEngine;

/// <summary>
/// 单例组件: 场景中已有则用之, 否则从 Resources 加载同名预设
/// </summary>
public class UnitySingleton<T> : BaseMonoBehaviour where T : Component {
    private static T _instance;

    public static T Instance {
        get {
            if (_instance == null) {
                _instance = (T) FindObjectOfType(typeof(T));
                if (_instance == null) {
                    GameObject go = (GameObject) Instantiate(Resources.Load(typeof(T).Name));
                    go.name = typeof(T).Name;
                    _instance = go.GetComponent<T>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// A later copy never replaces a registered instance, but it is still kept alive across scene
    /// loads.
    /// </summary>
    public virtual void Awake() {
        if (_instance == null) {
            _instance = this as T;
        }
        DontDestroyOnLoad(gameObject);
    }
}
