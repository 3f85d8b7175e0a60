/*
 * Shows the next string from a list each time the object is enabled and animates it with a
 * curve-driven transition. OnEnable picks the text and its duration, resets the color, and starts
 * the Fade coroutine. Fade then applies color, material color or Y offset each frame according to
 * the selected mode. Awake must run first, since it records the original color, material and Y
 * position that the transition returns to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextController : MonoBehaviour
{
    public enum Mode
    {
        FONT_COLOR_FADE,
        MATERIAL_COLOR_FADE,
        POSITION_Y,
        MATERIAL_AND_Y
    }

    public Mode m_TransitionMode;
    public TextMesh m_textMesh;
    [TextArea(1, 3)]
    public string[] m_texts;
    /// <summary>
    /// Index of the text shown on the next enable; it persists across disable/enable, so texts
    /// rotate.
    /// </summary>
    private int m_textIndex;

    [Header("0 = default time")]
    public float[] m_textTimes;

    public Color m_fadeToColor;

    public AnimationCurve m_fadeCurve;
    public float m_fadeLength;
    private float m_currentFadeLength;

    public float m_YPosChange;
    private float m_originalYPosition;

    private Color m_originalColor = Color.white;
    private Material m_material;

    private float m_fadeStartTime;
    private float m_fadeEndTime;
    private float m_fadePos;

    private void Awake()
    {
        this.m_originalColor = this.m_textMesh.color;
        // Alpha is forced to 1 so the transition always ends fully opaque, whatever alpha the mesh
        // started with.
        this.m_originalColor.a = 1;

        this.m_material = this.m_textMesh.GetComponent<Renderer>().material;
        this.m_originalYPosition = this.m_textMesh.transform.localPosition.y;
    }

    private void OnEnable()
    {
        this.m_textMesh.text = this.m_texts[this.m_textIndex];

        // A per-text time is used only when it exists and is positive. With m_textTimes = {0, 2.5}
        // and m_fadeLength = 1, text 0 gets 1, text 1 gets 2.5, and text 2 falls back to 1.
        this.m_currentFadeLength = this.m_textIndex < m_textTimes.Length && m_textTimes[this.m_textIndex] > 0.0f ? m_textTimes[this.m_textIndex] : m_fadeLength;

        // The index is advanced only after the time lookup, so the time matches the text just
        // shown.
        this.m_textIndex = (this.m_textIndex + 1) % this.m_texts.Length;

        this.m_textMesh.color = this.m_originalColor;

        this.StartTextFade();
    }

    private void StartTextFade()
    {
        this.m_fadeStartTime = Time.time;
        this.m_fadeEndTime = this.m_fadeStartTime + m_currentFadeLength;

        // The coroutine starts only if the text mesh's own object is active.
        if (this.m_textMesh.gameObject.activeSelf)
        {
            // It is started by name so the string-based StopCoroutine inside Fade can end it.
            StartCoroutine("Fade");
        }
    }

    IEnumerator Fade()
    {
        float fadeValue = 0.0f;

        while (true)
        {
            float curTime = Time.time;

            if (curTime < this.m_fadeEndTime)
            {
                fadeValue = this.m_fadeCurve.Evaluate((curTime - m_fadeStartTime) / m_currentFadeLength);

                // At fadeValue 0 the color is m_fadeToColor; at 1 it is the original color.
                Color newColor = Color.Lerp(this.m_fadeToColor, this.m_originalColor, fadeValue);

                if (this.m_TransitionMode == Mode.FONT_COLOR_FADE)
                {
                    this.m_textMesh.color = newColor;
                }

                if (this.m_TransitionMode == Mode.MATERIAL_COLOR_FADE || this.m_TransitionMode == Mode.MATERIAL_AND_Y)
                {
                    this.m_material.color = newColor;
                }

                if (this.m_TransitionMode == Mode.POSITION_Y || this.m_TransitionMode == Mode.MATERIAL_AND_Y)
                {
                    // With original Y 2 and m_YPosChange 0.5, Y moves from 1.5 at fadeValue 0 to 2
                    // at fadeValue 1.
                    this.m_textMesh.transform.localPosition = new Vector3(this.m_textMesh.transform.localPosition.x, 
                                                                          Mathf.Lerp(this.m_originalYPosition - m_YPosChange, m_originalYPosition, fadeValue), 
                                                                          this.m_textMesh.transform.localPosition.z);
        }
            }
            else
            {
                // Once the end time passes, the coroutine started by name is stopped, leaving the
                // last applied values in place.
                StopCoroutine("Fade");
            }

            yield return null;
        }
    }

    private void DisableObject()
    {
        // Deactivating means the next activation runs OnEnable again and shows the next text.
        gameObject.SetActive(false);
    }
}
