/*
 * Pulses the object's scale by evaluating a looping curve, multiplying it and adding the result
 * equally to all three axes of the scale captured in Awake.
 */
using UnityEngine;

public class AdditiveScaleAnimation : MonoBehaviour
{
    public AnimationCurve m_scale;
    public float m_length;
    public float m_multiplier;
    float m_randomStartTime;

    [Space(10)]
    public float m_startDelay;
    float m_startTime;

    Vector3 m_animatedScale;
    public Vector3 m_originalScale;


    void Awake()
    {
        // Captured once and overwrites any inspector value; a re-enable keeps this base.
        m_originalScale = transform.localScale;
    }

    void Start()
    {
        m_startTime = Time.time;
        Debug.Log("start: " + m_originalScale);
    }

    // Update is called once per frame
    void Update()
    {
        float currentTime = Time.time - m_startTime;
        // The phase loops every m_length seconds and m_startDelay shifts it; e.g. length 2, delay
        // 0.5 and 3 s elapsed give (3.5 % 2) / 2 = 0.75 on the curve.
        float scaleModifier = m_scale.Evaluate(((m_startDelay + currentTime) % m_length) / m_length) * m_multiplier;
        Vector3 modifierVector = new Vector3(scaleModifier, scaleModifier, scaleModifier);

        transform.localScale = m_originalScale + modifierVector;
    }

    private void OnEnable()
    {
        Update();
    }
}
