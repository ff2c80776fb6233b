/*
 * Pops a marker at a given point. Show plays its sound and grows it from zero to full size in 0.5
 * s, Shrink then scales it back over 0.5 s, and Hide turns the renderer off about 1 s after Show.
 * Start hides it, and the static instance tracks the enabled controller.
 */
using UnityEngine;

public class TargetController : MonoBehaviour {
		
		private static TargetController _instance;
		public static TargetController instance {
				get {
						if(_instance == null) {
								_instance = FindObjectOfType(typeof(TargetController)) as TargetController;

								if(_instance == null)
										Debug.Log("Error: Only one TargetController should be in the scene.");
						}

						return _instance;
				}
		}
		
		void OnEnable() {
				_instance = this;
		}
		void OnDisable () {
				_instance = null;
		}

		void Start () {
				Hide();		
		}
		
		
		public void Show(Vector3 pos)
		{
				audio.Play();
				transform.localScale = Vector3.zero;
				transform.position = pos;
				renderer.enabled = true;
				iTween.ScaleTo(gameObject, new Vector3 (1.0f, 1.0f, 1.0f), 0.5f);
				Invoke("Shrink", 0.5f);
		}
		public void Shrink()
		{
				iTween.ScaleTo(gameObject, Vector3.zero, 0.5f);
				Invoke("Hide", 0.5f);
		}		
		public void Hide()
		{
				renderer.enabled = false;
		}
}
