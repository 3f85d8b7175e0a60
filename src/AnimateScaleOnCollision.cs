/*
 * Plays a squash-and-stretch bounce on a chosen transform after each collision. OnCollisionEnter
 * opens a window m_curveLength seconds long, and a new collision restarts it. Update reads the
 * curve across that window and restores the original scale once it ends.
 */
using UnityEngine;

public class AnimateScaleOnCollision : MonoBehaviour
{
    private Rigidbody m_rigidbody;
    public Transform m_animatedTransform;
    Vector3 m_originalScale;


    public AnimationCurve m_bounceCurve;
    public float m_curveLength;
    public float m_curveMultiplier;
    float m_animationStartTime;
    float m_animationEndTime;

    void Start()
    {
        m_rigidbody = gameObject.GetComponent<Rigidbody>();
        m_originalScale = m_animatedTransform.localScale;
    }

    void Update()
    {
        float timeThisFrame = Time.time;
        if (m_animationEndTime > timeThisFrame)
        {
            // Inside the window the elapsed time stays below the length, so the modulo never wraps
            // and the phase runs from 0 to 1.
            float curveValue = m_bounceCurve.Evaluate(((timeThisFrame - m_animationStartTime) % m_curveLength) / m_curveLength) * m_curveMultiplier;
            SetBounceAnimationScale(curveValue);
        }
        else
        {
            SetBounceAnimationScale(0);
        }

        

        
    }

    private void OnCollisionEnter(Collision col)
    {
        m_animationStartTime = Time.time;
        m_animationEndTime = Time.time + m_curveLength;
    }

    private Vector3 CreateRandomVector()
    {
        return new Vector3(Random.value - 0.5f, Random.value - 0.5f, Random.value - 0.5f);
    }

    void SetBounceAnimationScale(float value)
    {
        // Stretches X and Z while shrinking Y by the same fraction; e.g. value 0.2 on scale
        // (1,1,1) gives (1.2, 0.8, 1.2).
        m_animatedTransform.localScale = new Vector3(m_originalScale.x * (1 + value), m_originalScale.y * (1 - value), m_originalScale.z * (1 + value));
    }
}
