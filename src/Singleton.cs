/*
 * Gives each component type one shared instance: ins looks one up in the scene when unset, and
 * Awake destroys the whole GameObject of any later copy. With dontDestroy set, the kept instance
 * survives scene loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Component {

    private static T _ins;
    public bool dontDestroy;
    public static T ins {
        get {
            if (!_ins)
                _ins = FindObjectOfType<T>();
            return _ins;
        }
        private set {
            _ins = value;
        }
    }
    public virtual void Awake() {
        if (!ins) {
            ins = this as T;
        } else if (ins != this) {
            Destroy(gameObject);
        }

        if (ins == this && dontDestroy) {
            DontDestroyOnLoad(gameObject);
        }
    }
}
