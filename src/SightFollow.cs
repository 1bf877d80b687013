/*
 * Every frame, snaps this object's world position and rotation onto followedTransform, which must
 * be assigned, so it tracks that target rigidly.
 */
using UnityEngine;
using UnityEngine.UI;

public class SightFollow : MonoBehaviour 
{
    public Transform followedTransform;
    public Transform enemyTransform;
    // local references
    Transform myTransform;

    void Start() 
    {
        myTransform = transform;
    }

    void Update() 
    {
        myTransform.position = followedTransform.position;
        myTransform.rotation = followedTransform.rotation;
    }
}
