/*
 * Cycles a renderer's texture each time the object is enabled, then fades it in over time. Awake
 * caches the material, OnEnable picks the texture and restarts the clock, and Update drives the
 * shader's "_Fade" value from the curve.
 */
using UnityEngine;
using TMPro;



public class SponsorTextManager : MonoBehaviour
{
    public Texture[] m_textures;
    public Renderer m_renderer;
    private Material m_material;
    private int m_currentTexture;
    public AnimationCurve m_fadeCurve;
    public float m_effectTime;
    private float m_startTime;


    private void Awake()
    {
       
        this.m_currentTexture = 0;
        // Reading renderer.material gives this renderer its own material instance, so fades here
        // do not touch other objects sharing the material.
        this.m_material = this.m_renderer.material;

    }


    // Use this for initialization
    void Start () {
		
	}
	
	private void OnEnable()
    {
        //  Set the texture
        this.m_material.SetTexture("_MainTex", this.m_textures[this.m_currentTexture]);
        // Advances with wraparound; with 3 textures, index 2 becomes 0.
        this.m_currentTexture = (this.m_currentTexture + 1) % this.m_textures.Length;

        //  Set the start time
        this.m_startTime = Time.time;
    }


    // Update is called once per frame
    void Update ()
    {
		float elapsedTime = Time.time - this.m_startTime;
        // Elapsed time is normalized by m_effectTime, so curve time 1 is reached after
        // m_effectTime seconds.
        float curvePos = this.m_fadeCurve.Evaluate(elapsedTime / m_effectTime);
        this.m_material.SetFloat("_Fade", curvePos);
    }
}
