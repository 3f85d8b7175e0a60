/*
 * Wobbles the local rotation by adding three looping per-axis curve values, in degrees, to the
 * Euler angles captured in Awake. All three axes share one random start phase of up to five
 * seconds unless randomizing is turned off.
 */
using UnityEngine;

public class AnimateRotation : MonoBehaviour
{
    float m_randomStartTime;
    float m_startTime;
    [Space(10)]
    public bool m_randomizeStartTime = true;


    public AnimationCurve m_rotationX;
    public float m_XCurveLength;
    public float m_XCurveMultiplier;

    [Space(10)]
    public AnimationCurve m_rotationY;
    public float m_YCurveLength;
    public float m_YCurveMultiplier;

    [Space(10)]
    public AnimationCurve m_rotationZ;
    public float m_ZCurveLength;
    public float m_ZCurveMultiplier;

    Vector3 m_animatedRotation;

    Vector3 m_originalRotation;


    void Awake()
    {
        m_startTime = Time.time;

        if (m_randomizeStartTime)
        {
            m_randomStartTime = Random.Range(0.0f, 5.0f);
        }
        else
        {
            m_randomStartTime = 0;
        }

        m_originalRotation = transform.localRotation.eulerAngles;
        Debug.Log("animated rotation start");
    }


    void Update()
    {
        float currentTime = Time.time - m_startTime;
        // Each axis loops over its own length; e.g. X length 4, phase 1 and 5 s elapsed give (6 %
        // 4) / 4 = 0.5 on the X curve.
        m_animatedRotation = new Vector3(
            m_rotationX.Evaluate(((m_randomStartTime + currentTime) % m_XCurveLength) / m_XCurveLength) * m_XCurveMultiplier,
            m_rotationY.Evaluate(((m_randomStartTime + currentTime) % m_YCurveLength) / m_YCurveLength) * m_YCurveMultiplier,
            m_rotationZ.Evaluate(((m_randomStartTime + currentTime) % m_ZCurveLength) / m_ZCurveLength) * m_ZCurveMultiplier
        );

        transform.localRotation = Quaternion.Euler(m_originalRotation + m_animatedRotation);
    }

    private void OnEnable()
    {
        // Applies the pose at enable time instead of waiting for the next Update.
        Update();
    }
}
