/*
 * Keeps one persistent PlatformController: the first to wake survives scene loads and later copies
 * destroy their object, while every Awake sets a 60 fps target.
 */
using UnityEngine;

public class PlatformController : MonoBehaviour {

		public enum PLATFORM{
				APPSTORE, GOOGLEPLAY, AMAZON
		}
		public PLATFORM platform;
		public static PlatformController instance;

		void Awake ()
		{
				if (instance != null)
				{
						Destroy(gameObject);
				}
				else
				{
						instance = this;
						DontDestroyOnLoad(gameObject);
				}

				
				Application.targetFrameRate = 60;
		}
		void OnEnable() {
				if (instance == null)
				{
						instance = this;
				}
		}
		

}
