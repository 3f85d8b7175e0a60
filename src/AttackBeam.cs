using UnityEngine;

public class AttackBeam : MonoBehaviour {

    public GameObject m_targetObject;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        float distance = (m_targetObject.transform.position - transform.position).magnitude;
        // Y length tracks the target distance each frame, and X and Z are set to 1.
        transform.localScale = new Vector3(1, distance, 1);
    }
}
