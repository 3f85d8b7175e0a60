/*
 * Each physics step turns this object to face a target, or with inversion the point mirrored
 * through itself, facing away.
 */
using UnityEngine;

public class LookAtTransform : MonoBehaviour {

    public Transform m_targetTransform;

    public bool m_invert;

    void FixedUpdate()
    {
        if (m_targetTransform != null)
        {
            Vector3 lookPos = (m_invert) ? 2f * transform.position - m_targetTransform.position : m_targetTransform.position;
            gameObject.transform.LookAt(lookPos);
        }
    }
}
