/*
 * Quits the application as soon as this component is enabled.
 */
using UnityEngine;

public class Quitter : MonoBehaviour {

    void OnEnable()
    {
        Application.Quit();
    }


}
