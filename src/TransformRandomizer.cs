/*
 * Applies a random rotation, scale and position offset to this object once on Awake. Randomize
 * draws each value from a serialized min/max pair and then changes the current transform relative
 * to its existing state. Calling Randomize again adds a new offset, rotates further and multiplies
 * the scale again, so repeated calls compound.
 */
using UnityEngine;

public class TransformRandomizer : MonoBehaviour {

    /// <summary>
    /// Each min is limited to non-positive values and each max to non-negative values, so zero
    /// always lies inside the range.
    /// </summary>
    [Range(-180, 0)]
    [SerializeField]
    private float m_YrotationMin;
    [Range(0, 180)]
    [SerializeField]
    private float m_YrotationMax;

    [Range(-180, 0)]
    [SerializeField]
    private float m_XrotationMin;
    [Range(0, 180)]
    [SerializeField]
    private float m_XrotationMax;

    [Range(-180, 0)]
    [SerializeField]
    private float m_ZrotationMin;
    [Range(0, 180)]
    [SerializeField]
    private float m_ZrotationMax;

    [Range(-30, 0)]
    [SerializeField]
    private float m_positionXMin;
    [Range(0, 30)]
    [SerializeField]
    private float m_positionXMax;

    [Range(-30, 0)]
    [SerializeField]
    private float m_positionYMin;
    [Range(0, 30)]
    [SerializeField]
    private float m_positionYMax;

    [Range(-30, 0)]
    [SerializeField]
    private float m_positionZMin;
    [Range(0, 30)]
    [SerializeField]
    private float m_positionZMax;

    /// <summary>
    /// Both scale ranges default to 1, which leaves the scale unchanged unless they are edited.
    /// </summary>
    [Range(0, 5)]
    [SerializeField]
    private float m_scaleMin = 1.0f;
    [Range(0, 10)]
    [SerializeField]
    private float m_scaleMax = 1.0f;

    [Range(0, 5)]
    [SerializeField]
    private float m_YscaleMin = 1.0f;
    [Range(0, 10)]
    [SerializeField]
    private float m_YscaleMax = 1.0f;

    private void Awake()
    {
        this.Randomize();
    }

    public void Randomize()
    {
        Transform gameObjectTransform = this.gameObject.transform;

        // Float Random.Range can return either bound, so equal min and max yield that exact value.
        float scaleFactor = Random.Range(this.m_scaleMin, this.m_scaleMax);
        float YscaleFactor = Random.Range(this.m_YscaleMin, this.m_YscaleMax);

        Vector3 positionChange = new Vector3(Random.Range(this.m_positionXMin, this.m_positionXMax),
                                             Random.Range(this.m_positionYMin, this.m_positionYMax),
                                             Random.Range(this.m_positionZMin, this.m_positionZMax));

        // Rotate with a plain vector turns in local space. Y, X and Z are applied in that order,
        // so each later axis is measured after the earlier turns.
        float rotationAmount = Random.Range(this.m_YrotationMin, this.m_YrotationMax);
        this.transform.Rotate(Vector3.up * rotationAmount);

        rotationAmount = Random.Range(this.m_XrotationMin, this.m_XrotationMax);
        this.transform.Rotate(Vector3.right * rotationAmount);

        rotationAmount = Random.Range(this.m_ZrotationMin, this.m_ZrotationMax);
        this.transform.Rotate(Vector3.forward * rotationAmount);

        // Y gets both factors. With localScale (1, 2, 1), scaleFactor 2 and YscaleFactor 1.5, the
        // result is (2, 6, 2).
        Vector3 newScale = new Vector3(gameObjectTransform.localScale.x * scaleFactor, gameObjectTransform.localScale.y * scaleFactor * YscaleFactor, gameObjectTransform.localScale.z * scaleFactor);

        gameObjectTransform.localScale = newScale;
        // The offset is added to the world position, not the local position.
        gameObjectTransform.position += positionChange;

    }

}
