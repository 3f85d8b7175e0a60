/*
 * On enable, replaces the renderer's first material slot and writes the array back so the change
 * takes effect.
 */
using UnityEngine;

public class ChangeMaterial : MonoBehaviour {
    public MeshRenderer m_meshRenderer;
    public Material m_newMaterial;

    private void OnEnable()
    {
        Material[] materials = m_meshRenderer.materials;

        materials[0] = m_newMaterial;
        m_meshRenderer.materials = materials;
    }

}
