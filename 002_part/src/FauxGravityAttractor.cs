/*
 * Pulls a FauxGravityBody toward this object's center and, for bodies with frozen rotation, turns
 * them so their up axis points away from that center.
 */
using UnityEngine;

public class FauxGravityAttractor : MonoBehaviour
{
    public float fauxGravity;

    public FauxGravityAttractor()
    {
        fauxGravity = -30;
    }

    public void Attract(FauxGravityBody body)
    {
        Vector3 gravityUp;
        Vector3 bodyUp;

        Transform bodyTransform = body.transform;
        Rigidbody bodyRigid = body.rigidbody;

        gravityUp = (bodyTransform.position - transform.position);
        gravityUp.Normalize();

        // fauxGravity is negative (-30 by default), so pushing along the outward direction pulls
        // inward, and scaling by mass gives every body equal acceleration.
        bodyRigid.AddForce(gravityUp * fauxGravity * bodyRigid.mass);

        bodyRigid.drag = 0.1f;

        if (bodyRigid.freezeRotation == true)
        {
            bodyUp = bodyTransform.up;
            Quaternion tempRot = Quaternion.FromToRotation(bodyUp, gravityUp);
            tempRot *= bodyTransform.rotation;
            // A Slerp factor of 1 returns the target rotation, so the body snaps upright on every
            // call.
            bodyTransform.rotation = Quaternion.Slerp(bodyTransform.rotation, tempRot, 1);
        }
    }
}
