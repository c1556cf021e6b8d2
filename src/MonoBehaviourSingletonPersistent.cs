/*
 * Keeps the first instance to run Awake as Instance across scene loads; each later copy destroys
 * its GameObject.
 */
using UnityEngine;

public class MonoBehaviourSingletonPersistent<T> : MonoBehaviour where T : Component {
	public static T Instance {
		get;
		private set;
	}

	public virtual void Awake() {
		if (Instance == null) {
			Instance = this as T;
			DontDestroyOnLoad(this);
		} else {
			Destroy(gameObject);
		}
	}
}
