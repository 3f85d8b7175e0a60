/*
 * On enable, and also at Start when m_loadAtStart is set, applies an optional skybox with its
 * ambient sky color and an optional post-processing profile on the main camera.
 */
using UnityEngine;

public class ChangeSkybox : MonoBehaviour {
    public Material m_skyboxMaterial;
    public Color m_ambientColor;
    public UnityEngine.PostProcessing.PostProcessingProfile m_postProcessingProfile;

    public bool m_loadAtStart;

    private void Start()
    {
        if (m_loadAtStart)
        {
            SetSkybox();
            SetPostProcessingBehaviour();
        }
    }

    private void OnEnable()
    {
        SetSkybox();
        SetPostProcessingBehaviour();
    }

    private void SetSkybox()
    {
        if (m_skyboxMaterial != null)
        {
            RenderSettings.skybox = m_skyboxMaterial;
            RenderSettings.ambientSkyColor = m_ambientColor;
            // Recomputes environment lighting so it matches the new skybox.
            DynamicGI.UpdateEnvironment();

            m_skyboxMaterial.SetFloat("_Blend", 0.0f);
        }
    }

    private void SetPostProcessingBehaviour()
    {
        if (m_postProcessingProfile != null)
        {
            // Needs a camera tagged MainCamera that carries a PostProcessingBehaviour.
            Camera.main.GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>().profile = m_postProcessingProfile;
        }
    }
}
