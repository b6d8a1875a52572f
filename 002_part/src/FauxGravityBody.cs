/*
 * Finds the attractor on the Planet-tagged object at start, turns off built-in gravity, and has
 * that attractor pull this body each physics step.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class FauxGravityBody : MonoBehaviour
{
    private FauxGravityAttractor attractor;

    public virtual void Start()
    {
        GameObject gravityObject = GameObject.FindWithTag("Planet");

        if (gravityObject != null)
            attractor = (FauxGravityAttractor)gravityObject.GetComponent(typeof (FauxGravityAttractor));
        else
            Debug.LogError("ERROR: Planet attractor not found!");

        rigidbody.WakeUp();
        rigidbody.useGravity = false;
        
    }
    public virtual void FixedUpdate()
    {
        // If no planet was found, attractor stays null and the body gets no gravity at all.
        if (attractor)
            attractor.Attract(this);
    }
}
