/*
 * Scrolls a list of texts through a column of text meshes: each RunStep, run on enable or from
 * outside, pushes every line down one mesh, writes the next text into the first and gives every
 * mesh a random uniform scale.
 */
using UnityEngine;

public class SausageTextManager : MonoBehaviour {

    public string[] m_texts;

    public TextMesh[] m_textMeshes;

    public Color[] m_textColor;

    int m_textCounter = 0;

    public float m_textSizeMin;
    public float m_textSizeMax;

    public bool m_loopTexts;

    // Use this for initialization
    void Awake ()
    {
        for (int i = 0; i < m_textMeshes.Length; i++)
            m_textMeshes[i].text = string.Empty;
    }

    public void RunStep()
    {
        for (int i = m_textMeshes.Length - 1; i > 0; i--)
            m_textMeshes[i].text = m_textMeshes[i - 1].text;
    

        m_textMeshes[0].text = (m_textCounter < m_texts.Length)? m_texts[m_textCounter] : string.Empty;
        m_textCounter++;

        // With looping, one extra empty line enters after the last text before the counter resets
        // to the start.
        if (m_loopTexts && m_textCounter > m_texts.Length)
            m_textCounter = 0;

        RandomizeTextSizes();
    }


    void RandomizeTextSizes()
    {
        for (int i = 0; i < m_textMeshes.Length; i++)
        {
            float size = Random.Range(m_textSizeMin, m_textSizeMax); 
            m_textMeshes[i].transform.localScale = new Vector3(size,size,size);
        }
            
    }

    void OnEnable()
    {
        RunStep();
    }
	
}
