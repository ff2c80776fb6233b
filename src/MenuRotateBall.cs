using UnityEngine;

/// <summary>
/// Spins the object about its local Z axis.
/// </summary>
public class MenuRotateBall : MonoBehaviour {

		public float rotateSpeed;
		// Update is called once per frame
		void Update () {
				// Scaled by frame time, so rotateSpeed is in degrees per second. For example, 90
				// gives a quarter turn each second.
				transform.Rotate (0f, 0f, rotateSpeed * Time.deltaTime);		
		}
}
