/*
 * Moves the object along three independent looping curves, one per axis, added to a base position.
 * The base is either an offset from another target transform or the object's own starting
 * position. Awake fixes the base and a random start phase of up to five seconds. Update then
 * re-evaluates the curves each frame and can turn the object toward the target or along its
 * direction of travel.
 */
using UnityEngine;

public class AnimatePosition : MonoBehaviour
{
    public Transform m_targetTransform;
    public float m_movementSpeed;

    public bool m_lookAtTarget;
    public bool m_lookAtVelocity;

    public bool m_dynamicTarget = true;

    float m_randomStartTime;
    float m_startTime;
    

    [Space(10)]
    public AnimationCurve m_movementX;
    public float m_XCurveLength;
    public float m_XCurveMultiplier;

    [Space(10)]
    public AnimationCurve m_movementY;
    public float m_YCurveLength;
    public float m_YCurveMultiplier;

    [Space(10)]
    public AnimationCurve m_movementZ;
    public float m_ZCurveLength;
    public float m_ZCurveMultiplier;

    Vector3 m_originalPosition;
    Vector3 m_animatedMovement;

    public bool m_randomizeStartTime = true;


    Vector3 m_lastPosition;

    // Use this for initialization
    void Awake()
    {
        if (m_randomizeStartTime)
        {
            m_randomStartTime = Random.Range(0f, 5f);
        } else
        {
            m_randomStartTime = 0;
        }

        m_startTime = Time.time;

        // A distinct target stores the base as a world-space offset from it; m_targetTransform is
        // read here, so it must be assigned before Awake.
        if(m_targetTransform != transform)
        {
            m_originalPosition = transform.position - m_targetTransform.position;
        }
        else
        {
            m_originalPosition = transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {

        float currentTime = Time.time - m_startTime;
        m_animatedMovement = new Vector3(
            m_movementX.Evaluate(((m_randomStartTime + currentTime) % m_XCurveLength) / m_XCurveLength) * m_XCurveMultiplier,
            m_movementY.Evaluate(((m_randomStartTime + currentTime) % m_YCurveLength) / m_YCurveLength) * m_YCurveMultiplier,
            m_movementZ.Evaluate(((m_randomStartTime + currentTime) % m_ZCurveLength) / m_ZCurveLength) * m_ZCurveMultiplier
        );

        if (m_targetTransform != transform && m_dynamicTarget)
        {
            transform.position = m_targetTransform.position + m_originalPosition + m_animatedMovement;
        }
        else
        {
            // Used when the target is this transform or m_dynamicTarget is false; the stored base
            // is then applied as a local position.
            transform.localPosition = m_originalPosition + m_animatedMovement;
        }

        if(m_lookAtTarget)
        {
            transform.LookAt(m_targetTransform);
        }

        if(m_lookAtVelocity)
        {
            // Looks one step ahead along the last frame's movement; m_lastPosition starts at zero,
            // so the first frame faces away from the world origin.
            transform.LookAt(transform.position + (transform.position - m_lastPosition));
            m_lastPosition = transform.position;
        }
    }
}
