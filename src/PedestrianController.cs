/*
 * Drives a pedestrian's Animator from traffic-AI callbacks: the AI's throttle and brake set a
 * walking speed, and steering sets a turn angle that goes to Locomotion each frame.
 */
using UnityEngine;

public class PedestrianController : MonoBehaviour
{

    protected Animator animator;
    private float speed;
    public float direction;

    private Locomotion locomotion;

    private Rigidbody body;


    // Use this for initialization
    void Start()
    {
        body = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        locomotion = new Locomotion(animator);

        TSTrafficAI AI_Script = GetComponent<TSTrafficAI>();
        // The AI's two delegates are replaced here, so it reports through OnAIUpdate and reads its
        // speed from UpdateSpeed.
        AI_Script.OnUpdateAI = OnAIUpdate;
        AI_Script.UpdateCarSpeed = UpdateSpeed;
    }

    void UpdateSpeed(out float carSpeed)
    {
        // Reports only the world-space z velocity, not speed along the pedestrian's own facing.
        carSpeed = body.velocity.z;
    }

    void OnAIUpdate(float steering, float brake, float throttle, bool isUpSideDown)
    {
        // Example: throttle 0.8 and brake 0.3 give 0.5; a brake stronger than the throttle clamps
        // to 0.
        this.speed = Mathf.Clamp01(throttle - brake);
        direction = steering;
    }

    // Update is called once per frame
    void Update()
    {
        if (animator)
        {
            // Frozen rotation stops physics from tipping the body over; it is set again only when
            // it differs.
            if (body.constraints != RigidbodyConstraints.FreezeRotation)
            {
                body.constraints = RigidbodyConstraints.FreezeRotation;
            }

            // A steering of -1 to 1 becomes an angle of -45 to 45.
            locomotion.Do(speed, 45.0f * direction);
        }
    }
}
