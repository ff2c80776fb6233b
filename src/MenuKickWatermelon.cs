/*
 * Loops a menu watermelon kick that begins in Start. Respawn parks it kinematic at its start pose
 * and kicks it one second later, and entering the dead-zone trigger repeats the cycle. A corner
 * collision can burst a watermelon-typed ball at most once per kick, and the goal and miss
 * triggers only play sounds.
 */
using UnityEngine;


public class MenuKickWatermelon : MonoBehaviour {

		public EBALLTYPE ballType;

		public WatermelonController watermelonController;
		public MeshRenderer ballMeshRenderer;
		public bool didExplode;
		public Transform ballInitialPosition;

		public AudioSource audioPlayerHitTheGoal;
		public AudioSource playerBallBounceSound;
		public AudioSource playerMissTheGoalSound;
		// Use this for initialization
		void Start () {
				MenuKickBallStart();
		}              

		void OnCollisionEnter(Collision collision) {

				if(collision.gameObject.tag == "GoalCorner")
				{
						playerBallBounceSound.Play();
						if (ballType == EBALLTYPE.WATERMELON && !didExplode) 
						{
								didExplode = true;
								watermelonController.ShowWatermelonPart(this.transform.position);
								HideBall();
						}
						
				}
		}


		void OnTriggerEnter(Collider other) {
				if(other.gameObject.tag == "GoalTarget")
				{
						audioPlayerHitTheGoal.Play();
				}
				else if(other.gameObject.tag == "GoalMissTarget")
				{				
						playerMissTheGoalSound.Play();						
				}
				else if(other.gameObject.tag == "GoalDeadZone")
				{
						Respawn();
				}			
				
		}				                               

		public void MenuKickBallStart()
		{
				Respawn();
		}
		public void MenuKickBallStop()
		{				
				// CancelInvoke removes the pending kick, so stopping leaves the melon parked.
				CancelInvoke();
				transform.position = ballInitialPosition.position;
				transform.rotation = ballInitialPosition.rotation;	
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
		}

		void Respawn()
		{
				transform.position = ballInitialPosition.position;
				transform.rotation = ballInitialPosition.rotation;		
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
				Invoke("KickTheBall", 1f);
		}		
		public void KickTheBall()
		{				
				didExplode = false;
				ShowBall();		
				rigidbody.isKinematic = false;
				rigidbody.useGravity = true;
				// Kinematic is cleared first so the force applies. Sideways spread is narrower
				// here, from -80 to 80, with 800 up and 700 forward along local axes.
				rigidbody.AddRelativeForce(Random.Range(-80f, 80f),800,700);	
				rigidbody.AddRelativeTorque(-100,0,0);	
		}			

		void ShowBall()
		{
				ballMeshRenderer.enabled = true;						
		}
		void HideBall()
		{
				ballMeshRenderer.enabled = false;						
		}
}
