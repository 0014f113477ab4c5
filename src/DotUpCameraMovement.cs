/*
 * Follows the target upward only: each physics step aims at x 0 and the target's height plus
 * offset, never below the previous aim, and keeps the camera's own z.
 */
using UnityEngine;

public class DotUpCameraMovement : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    Vector3 targetPos;
    Vector3 previousPos;
    public float smoothness = 5;
 
    // Use this for initialization
    void Start ()
    {
        targetPos = target.position;
        targetPos.z = transform.position.z;
         
    }
     
    void FixedUpdate ()
    {
        targetPos = new Vector3(0, target.position.y ,0) + offset;
 
        if(targetPos.y < previousPos.y){
            targetPos = previousPos;
        }
 
 
        targetPos.z = transform.position.z;
         
        // With smoothness 5 and a 0.02 s step, the camera closes 10% of the remaining gap per
        // step.
        transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * smoothness);
 
        previousPos = targetPos;
    }
}
