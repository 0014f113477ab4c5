/*
 * Makes this object follow a target vertically and shakes the main camera on request. FixedUpdate
 * eases this object toward x 0, the target's y plus offset, and z -10. DoShake records the main
 * camera's current pose and starts the shake at intensity 0.3. Each Update then jitters position
 * and rotation around that recorded pose, lowering the intensity by 0.02, until it reaches zero
 * and Shaking is cleared.
 */
using UnityEngine;

public class CarJumpCamera : MonoBehaviour {
    public float damping;
    public Transform target;
    public Vector3 offset;
    private Vector3 OriginalPos;
    public bool Shaking;
    private float ShakeDecay;
    private float ShakeIntensity;
    private Quaternion OriginalRot;

    void Start()
    {
    }

    void Update()
    {
        if (ShakeIntensity > 0)
        {
            Camera.main.transform.position = OriginalPos + Random.insideUnitSphere * ShakeIntensity;
            Camera.main.transform.rotation = new Quaternion(
            OriginalRot.x + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
            OriginalRot.y + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
            OriginalRot.z + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
            OriginalRot.w + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f);
            // The decay is per rendered frame, so a shake lasts about 0.3 / 0.02 = 15 frames, and
            // its length in seconds depends on frame rate.
            ShakeIntensity -= ShakeDecay;
        }
        else if (Shaking)
        {
            Shaking = false;
        }
    }

    void FixedUpdate() {
        // Inside FixedUpdate, deltaTime is the fixed step, so damping times that step is the
        // fraction of the remaining gap closed on each physics step.
        if (target)
            transform.position = Vector3.Lerp(transform.position, new Vector3(0, (target.position + offset).y, -10), Time.deltaTime * damping);
    }

    public void DoShake()
    {
        OriginalPos = Camera.main.transform.position;
        OriginalRot = Camera.main.transform.rotation;
        ShakeIntensity = .3f;
        ShakeDecay = 0.02f;
        Shaking = true;
    }

}
