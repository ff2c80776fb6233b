/*
 * Plays a one-shot burst at a given point by moving itself there, starting a splatter emitter at
 * the first piece and launching four rigidbody pieces from a point one unit further along z. Timed
 * callbacks then stop the emitter after 0.5 s and, after 1.2 s, freeze the pieces, restore their
 * stored poses and park the object at (0, 0, -10).
 */
using UnityEngine;

public class WatermelonController : MonoBehaviour {

    public Transform watermelon1;
    public Transform watermelon2;
    public Transform watermelon3;
    public Transform watermelon4;
    public Transform watermelon1InitialPosition;
    public Transform watermelon2InitialPosition;
    public Transform watermelon3InitialPosition;
    public Transform watermelon4InitialPosition;
    public GameObject watermelonSplatter;

        public void ShowWatermelonPart (Vector3 position) {
	        transform.position = position;

	        watermelonSplatter.transform.position = watermelon1.position;
	        watermelonSplatter.particleEmitter.emit = true;
	
	        // Kinematic bodies ignore applied forces, so they are released before the explosion
	        // push.
	        watermelon1.rigidbody.isKinematic = false;
	        watermelon2.rigidbody.isKinematic = false;
	        watermelon3.rigidbody.isKinematic = false;
	        watermelon4.rigidbody.isKinematic = false;
	
	        Vector3 explosionPosition = transform.position;
	        explosionPosition.z++;
	
	        // With a radius of 1, a piece more than one unit from explosionPosition gets no push.
	        watermelon1.rigidbody.AddExplosionForce (60, explosionPosition, 1, 1);
	        watermelon2.rigidbody.AddExplosionForce (60, explosionPosition, 1, 1);
	        watermelon3.rigidbody.AddExplosionForce (60, explosionPosition, 1, 1);
	        watermelon4.rigidbody.AddExplosionForce (60, explosionPosition, 1, 1);
	
	        // The callbacks are found by method name, so renaming either method stops it from
	        // running.
	        Invoke("HideWatermelonSplatter", 0.5f);
	        Invoke("HideWatermelonPart", 1.2f);
        }

        public void HideWatermelonSplatter () {
	        watermelonSplatter.particleEmitter.emit = false;
        }

        public void HideWatermelonPart () {
	        // Freezing the pieces first stops physics from carrying them on after they are moved
	        // back.
	        watermelon1.rigidbody.isKinematic = true;
	        watermelon2.rigidbody.isKinematic = true;
	        watermelon3.rigidbody.isKinematic = true;
	        watermelon4.rigidbody.isKinematic = true;
	
	        watermelon1.position = watermelon1InitialPosition.position;
	        watermelon1.rotation = watermelon1InitialPosition.rotation;
	        watermelon2.position = watermelon2InitialPosition.position;
	        watermelon2.rotation = watermelon2InitialPosition.rotation;
	        watermelon3.position = watermelon3InitialPosition.position;
	        watermelon3.rotation = watermelon3InitialPosition.rotation;
	        watermelon4.position = watermelon4InitialPosition.position;
	        watermelon4.rotation = watermelon4InitialPosition.rotation;
	
		    transform.position = new Vector3 (0, 0, -10);
        }
}
