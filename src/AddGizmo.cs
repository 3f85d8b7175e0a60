/*
 * Draws a named editor icon at this object's position, unless the name is empty.
 */
using UnityEngine;

public class AddGizmo : MonoBehaviour
{
    public string m_gizmoName;

    public void OnDrawGizmos()
    {
        if (m_gizmoName != string.Empty)
        {
            Gizmos.DrawIcon(transform.position, m_gizmoName, true);
        }
    }
}
