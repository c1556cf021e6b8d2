/*
 * Lazily resolves the single instance of T. It caches the one found in the scene, destroys every
 * copy when several exist, and otherwise creates a new GameObject with T attached that survives
 * scene loads.
 */
using UnityEngine;

public class Singleton<T>  : MonoBehaviour where T : Singleton<T>{
	private static T instance;
	public static T Instance {
		get {
			if (instance == null) {
				T[] ts = FindObjectsOfType (typeof(T)) as T[];

				if (ts.Length > 0) {
					if (ts.Length == 1) {
						instance = ts [0];
						instance.gameObject.name = typeof(T).Name;
						return instance;
					} else {
						Debug.LogError ("Class " + typeof(T).Name + " exists multiple times in violation of singleton pattern. Destroying all copies");
						foreach (T t in ts) {
							Destroy (t.gameObject);
						}
					}
				}
				// Reached when none was found or all copies were destroyed above.
				GameObject go = new GameObject (typeof(T).Name, typeof(T));
				instance = go.GetComponent<T> ();
				DontDestroyOnLoad(go);

			}
			return instance;
		}
		set {
			instance = value;
		}
	}
}
