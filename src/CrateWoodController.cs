/*
 * Plays a one-second shatter effect with twelve pre-placed pieces and then puts them back.
 * ShowCrateWoodPart moves the root to the impact point, makes each piece's rigidbody dynamic and
 * pushes it with an explosion force from just below that point. HideCrateWoodPart, run one second
 * later, freezes the pieces, snaps each onto its matching marker transform and parks the root at
 * (0, 0, -10). Each cratepartN is paired by number with cratepartNInitialPosition, so all 24
 * references must be assigned.
 */
using UnityEngine;

public class CrateWoodController : MonoBehaviour
{
    /// <summary>
    /// Each piece must carry a Rigidbody, since both methods read .rigidbody on every one of them.
    /// </summary>
    public Transform cratepart1,
        cratepart2,
        cratepart3,
        cratepart4,
        cratepart5,
        cratepart6,
        cratepart7,
        cratepart8,
        cratepart9,
        cratepart10,
        cratepart11,
        cratepart12;
    
    /// <summary>
    /// Only the world position and rotation of these markers are read, as the rest pose each piece
    /// returns to.
    /// </summary>
    public Transform cratepart1InitialPosition,
        cratepart2InitialPosition,
        cratepart3InitialPosition,
        cratepart4InitialPosition,
        cratepart5InitialPosition,
        cratepart6InitialPosition,
        cratepart7InitialPosition,
        cratepart8InitialPosition,
        cratepart9InitialPosition,
        cratepart10InitialPosition,
        cratepart11InitialPosition,
        cratepart12InitialPosition;
    
    public void ShowCrateWoodPart (Vector3 position)
    {
        // The root is placed first because the explosion point below is taken from
        // transform.position.
        transform.position = position;
        
        // Kinematic bodies ignore added forces, so this must come before AddExplosionForce.
        cratepart1.rigidbody.isKinematic = false;
        cratepart2.rigidbody.isKinematic = false;
        cratepart3.rigidbody.isKinematic = false;
        cratepart4.rigidbody.isKinematic = false;
        cratepart5.rigidbody.isKinematic = false;
        cratepart6.rigidbody.isKinematic = false;
        cratepart7.rigidbody.isKinematic = false;
        cratepart8.rigidbody.isKinematic = false;
        cratepart9.rigidbody.isKinematic = false;
        cratepart10.rigidbody.isKinematic = false;
        cratepart11.rigidbody.isKinematic = false;
        cratepart12.rigidbody.isKinematic = false;
        
        Vector3 explosionPosition = transform.position;
        // The blast origin sits one unit below the impact, pushing pieces up and out: impact (1,
        // 2, 20) gives origin (1, 1, 20).
        explosionPosition.y = explosionPosition.y - 1;
        // Force 10, radius 2, upward modifier 2, applied once; a piece farther than 2 units from
        // the origin gets no push.
        cratepart1.rigidbody.AddExplosionForce (10f, explosionPosition, 2, 2);
        cratepart2.rigidbody.AddExplosionForce (10f, explosionPosition, 2, 2);
        cratepart3.rigidbody.AddExplosionForce (10f, explosionPosition, 2, 2);
        cratepart4.rigidbody.AddExplosionForce (10f, explosionPosition, 2, 2);
        cratepart5.rigidbody.AddExplosionForce (10f, explosionPosition, 2, 2);
        cratepart6.rigidbody.AddExplosionForce (10f, explosionPosition, 2, 2);
        cratepart7.rigidbody.AddExplosionForce (10f, explosionPosition, 2, 2);
        cratepart8.rigidbody.AddExplosionForce (10f, explosionPosition, 2, 2);
        cratepart9.rigidbody.AddExplosionForce (10f, explosionPosition, 2, 2);
        cratepart10.rigidbody.AddExplosionForce (10f, explosionPosition, 2, 2);
        cratepart11.rigidbody.AddExplosionForce (10f, explosionPosition, 2, 2);
        cratepart12.rigidbody.AddExplosionForce (10f, explosionPosition, 2, 2);
        
        // Invoked by name, so renaming HideCrateWoodPart silently stops the reset.
        Invoke ("HideCrateWoodPart", 1);
    }

    public void HideCrateWoodPart ()
    {
        // Making the bodies kinematic before teleporting keeps physics from moving them away from
        // the restored pose.
        cratepart1.rigidbody.isKinematic = true;
        cratepart2.rigidbody.isKinematic = true;
        cratepart3.rigidbody.isKinematic = true;
        cratepart4.rigidbody.isKinematic = true;
        cratepart5.rigidbody.isKinematic = true;
        cratepart6.rigidbody.isKinematic = true;
        cratepart7.rigidbody.isKinematic = true;
        cratepart8.rigidbody.isKinematic = true;
        cratepart9.rigidbody.isKinematic = true;
        cratepart10.rigidbody.isKinematic = true;
        cratepart11.rigidbody.isKinematic = true;
        cratepart12.rigidbody.isKinematic = true;
        
        // Positions and rotations are copied in world space from the markers.
        cratepart1.position = cratepart1InitialPosition.position;
        cratepart1.rotation = cratepart1InitialPosition.rotation;
        
        cratepart2.position = cratepart2InitialPosition.position;
        cratepart2.rotation = cratepart2InitialPosition.rotation;
        
        cratepart3.position = cratepart3InitialPosition.position;
        cratepart3.rotation = cratepart3InitialPosition.rotation;
        
        cratepart4.position = cratepart4InitialPosition.position;
        cratepart4.rotation = cratepart4InitialPosition.rotation;
        
        cratepart5.position = cratepart5InitialPosition.position;
        cratepart5.rotation = cratepart5InitialPosition.rotation;
        
        cratepart6.position = cratepart6InitialPosition.position;
        cratepart6.rotation = cratepart6InitialPosition.rotation;
        
        cratepart7.position = cratepart7InitialPosition.position;
        cratepart7.rotation = cratepart7InitialPosition.rotation;
        
        cratepart8.position = cratepart8InitialPosition.position;
        cratepart8.rotation = cratepart8InitialPosition.rotation;
        
        cratepart9.position = cratepart9InitialPosition.position;
        cratepart9.rotation = cratepart9InitialPosition.rotation;
        
        cratepart10.position = cratepart10InitialPosition.position;
        cratepart10.rotation = cratepart10InitialPosition.rotation;
        
        cratepart11.position = cratepart11InitialPosition.position;
        cratepart11.rotation = cratepart11InitialPosition.rotation;
        
        cratepart12.position = cratepart12InitialPosition.position;
        cratepart12.rotation = cratepart12InitialPosition.rotation;
        
        // The root stays at this fixed spot until the next ShowCrateWoodPart moves it again.
        transform.position = new Vector3 (0, 0, -10);
    }
}
