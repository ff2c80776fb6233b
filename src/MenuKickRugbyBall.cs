/*
 * Loops a menu kick that begins in Start. Respawn parks the ball kinematic at its start pose and
 * kicks it 2.8 seconds later, and entering the dead-zone trigger repeats the cycle. Goal and miss
 * triggers only play sounds; a watermelon-typed ball bursts on a corner collision at most once per
 * kick, and didExplode is reset at each kick.
 */
using UnityEngine;


public class MenuKickRugbyBall : MonoBehaviour {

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
						// Bursting only happens on this corner collision, because the goal trigger
						// below just plays a sound.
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
				// CancelInvoke removes the pending kick, so MenuKickBallStop leaves the ball
				// parked instead of relaunching it.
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
				Invoke("KickTheBall", 2.8f);
		}		
		public void KickTheBall()
		{				
				didExplode = false;
				ShowBall();		
				rigidbody.isKinematic = false;
				rigidbody.useGravity = true;
				// Physics is switched on first so the force takes effect. The force uses local
				// axes: sideways random from -100 to 100, 800 up and 700 forward.
				rigidbody.AddRelativeForce(Random.Range(-100f, 100f),800,700);	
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
