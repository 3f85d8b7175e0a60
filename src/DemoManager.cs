/*
 * Caps the frame rate at 60, keeps the first instance as a static singleton, hides the cursor and
 * quits on Escape.
 */
using UnityEngine;
using System.Diagnostics;

public class DemoManager : MonoBehaviour
{
    public static DemoManager Instance;

    void Awake()
    {
        Application.targetFrameRate = 60;

        if (Instance == null)
        {
            Instance = this;
        }

        Cursor.visible = false;
    }

    private void Update()
    {
        if (Input.GetKey("escape"))
        {
            Quit();
        }
    }

    public void Quit()
    {
        if (!Application.isEditor)
        {
            // Outside the editor the process is killed at once, so the lines after this one only
            // run in the editor.
            Process.GetCurrentProcess().Kill();
        }
        Cursor.visible = true;
        Application.Quit();

    }
}
