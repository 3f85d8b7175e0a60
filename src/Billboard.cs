/*
 * Holds world identity rotation and scales the start scale by 1 + (offset − z) × multiplier; e.g.
 * offset 0, multiplier 0.1 and z 2 give 0.8.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {
    [SerializeField]
    private float m_ZScalingMultiplier;
    [SerializeField]
    private float m_ZScalingOffset;

    private Transform m_transform;

    private Vector3 m_scale;

	void Start () {
        m_transform = transform;
        m_scale = m_transform.localScale;
	}

    void Update () {
        m_transform.rotation = Quaternion.AngleAxis(0, Vector3.up);

        // rudimentary scaling according to depth
        m_transform.localScale = m_scale * (1 + ((m_ZScalingOffset - m_transform.position.z) * m_ZScalingMultiplier));
    }
}
