/*
 * Blinks the renderer every frame: it stays visible for just over 1 second and hidden for just
 * over 0.8 seconds, and the timer restarts at each switch.
 */
using UnityEngine;

public class PostHighlight : MonoBehaviour {

		private float duration;
		// Update is called once per frame
		void Update () {
				Blink();
		}

		public void Rotate()
		{
				transform.Rotate(Vector3.forward, Time.deltaTime * 150);		
		}
		public void Blink()
		{
				duration += Time.deltaTime;        
				if(gameObject.renderer.enabled && duration > 1f)
				{
						duration = 0.0f;
						gameObject.renderer.enabled = false;
				}else if(!gameObject.renderer.enabled && duration > 0.8f)
				{
						duration = 0.0f;
						gameObject.renderer.enabled = true;
				}
		}
}
