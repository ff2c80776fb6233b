/*
 * Loops a menu ball kick. Respawn parks the ball kinematic at its start pose and schedules
 * KickTheBall, which launches it with a partly random force, and entering the dead-zone trigger
 * calls Respawn again. Goal and miss triggers play sounds; watermelon and crate balls pass their
 * position to a part controller and hide their mesh, at most once per kick. No Start is defined
 * here, so the loop begins only through MenuKickBallStart.
 */
using UnityEngine;


public class MenuKickBall : MonoBehaviour {

		public EBALLTYPE ballType;

		public WatermelonController watermelonController;
		public CrateWoodController cratewoodController;
		public MeshRenderer ballMeshRenderer;
		public bool didExplode;
		public Transform ballInitialPosition;

		public AudioSource audioPlayerHitTheGoal;
		public AudioSource playerBallBounceSound;
		public AudioSource playerMissTheGoalSound;

		void OnCollisionEnter(Collision collision) {

				if(collision.gameObject.tag == "GoalCorner")
				{
						playerBallBounceSound.Play();
						// A crate ball bursts only on this corner collision. A watermelon ball can
						// burst here or on entering the goal.
						if (ballType == EBALLTYPE.WATERMELON && !didExplode) 
						{
								didExplode = true;
								watermelonController.ShowWatermelonPart(this.transform.position);
								HideBall();
						}		
						if (ballType == EBALLTYPE.CRATEWOOD && !didExplode) 
						{
								didExplode = true;
								cratewoodController.ShowCrateWoodPart(this.transform.position);
								HideBall();
						}						
				}
		}


		void OnTriggerEnter(Collider other) {
				if(other.gameObject.tag == "GoalTarget")
				{
						audioPlayerHitTheGoal.Play();

						if (ballType == EBALLTYPE.WATERMELON)
						{
								playerBallBounceSound.Play();

								// didExplode stops a second burst if the corner collision already
								// fired during this kick.
								if (!didExplode) 
								{
										didExplode = true;
										watermelonController.ShowWatermelonPart(this.transform.position);
										HideBall();
								}								
						}						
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
				// CancelInvoke drops any pending KickTheBall call, so the parked ball is not
				// relaunched after stopping.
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
				Invoke("KickTheBall", 1.2f);
		}
		public void KickTheBall()
		{				
				didExplode = false;
				ShowBall();		
				// Kinematic must be cleared before AddRelativeForce, because forces do not move a
				// kinematic body. The force uses the ball's own axes: a random sideways push from
				// -100 to 100, 800 up and 700 forward.
				rigidbody.isKinematic = false;
				rigidbody.useGravity = true;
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
