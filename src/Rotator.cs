/*
 * Spins this object every frame about its local X, Y and Z axes by the given rates, scaled by
 * frame time so the speed is per second.
 */
using UnityEngine;

/// <summary>
/// Rotator.
/// </summary>
public class Rotator : MonoBehaviour {

    public float m_Xrotation = 0f;

    public float m_Yrotation = 0f;

    public float m_Zrotation = 0f;

    // Update is called once per frame
    void Update()
    {

        if (m_Xrotation != 0)
            gameObject.transform.RotateAroundLocal(Vector3.right, m_Xrotation * Time.deltaTime);

        if (m_Yrotation != 0)
            gameObject.transform.RotateAroundLocal(Vector3.up, m_Yrotation * Time.deltaTime);

        if (m_Zrotation != 0)
            gameObject.transform.RotateAroundLocal(Vector3.forward, m_Zrotation * Time.deltaTime);
    }
}
