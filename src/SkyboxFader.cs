/*
 * Fades the skybox's _Blend value along a curve over a set time: enabling records the start and
 * end times, Update evaluates the curve at elapsed time divided by the length, and updates stop
 * once the end time passes.
 */
using UnityEngine;

public class SkyboxFader : MonoBehaviour {

    public AnimationCurve m_fadeCurve;

    public float m_fadeLength;

    float m_startTime, m_endTime;

    Material m_skyboxMaterial;

	// Use this for initialization
	void Start ()
    {
        m_skyboxMaterial = RenderSettings.skybox;
        m_skyboxMaterial.SetFloat("_Blend", 0);

    }

    void OnEnable()
    {
        m_startTime = Time.time;
        m_endTime = m_startTime + m_fadeLength;
    }

    void OnDisable()
    {
        m_startTime = 0;
        m_endTime = 0;
    }
	
	// Update is called once per frame
	void Update ()
    {
        float time = Time.time;

        if (time < m_endTime)
        {
            float t = time - m_startTime;
            float blend = m_fadeCurve.Evaluate(t / m_fadeLength);
            m_skyboxMaterial.SetFloat("_Blend", blend);
        }
	}
}
