/*
 * Moves this object to track another object's position every frame, either continuously or in
 * whole-number steps, optionally keeping its starting height, easing toward the target and copying
 * the target's yaw. Start caches the transforms, an optional Rigidbody2D and the start position
 * for Update, and every move goes through SetPosition.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour {

    [SerializeField]
    private GameObject m_followedObject;

    public bool m_ignoreY = false;

    public bool m_parentIsRoot = false;

    [SerializeField]
    public bool m_copyYRotation = false;

    /// <summary>
    /// Fraction of the current position kept each frame: Lerp runs from target to current, so 0.75
    /// moves only a quarter of the way.
    /// </summary>
    public float m_SmoothFactor = 0f;

    /// <summary>
    /// Zero follows continuously; a positive value moves only in multiples of this size.
    /// </summary>
    public int m_followStepSize =0;

    private Transform m_followedTransform;

    private Transform m_transform;

    private Rigidbody2D m_rigidBody2D;

    private Vector3 m_startPosition;

    // Use this for initialization
    void Start()
    {
        m_followedTransform = m_followedObject.transform;
        m_transform = gameObject.transform;
        
        // Gets rigidbody if it has one
        m_rigidBody2D = gameObject.GetComponent<Rigidbody2D>();

        m_startPosition = transform.position;

        if (m_parentIsRoot)
            transform.parent = transform.root;

    }

    // Update is called once per frame
    void Update()
    {
        if (m_followedObject != null)
        {

            if (m_followStepSize == 0)
            {
                Vector3 targetPos = m_ignoreY ? new Vector3(m_followedTransform.position.x, m_startPosition.y, m_followedTransform.position.z) : m_followedTransform.position;

                if (m_SmoothFactor > 0)
                    targetPos = Vector3.Lerp(targetPos, transform.position, m_SmoothFactor);

                SetPosition(targetPos);
            }
            else
            {
                Vector3 offset = m_followedTransform.position - transform.position;

                // Moves only once some followed axis is more than one step away; the offset is
                // truncated to int before rounding.
                if (Mathf.Abs(offset.x) > m_followStepSize || (!m_ignoreY && Mathf.Abs(offset.y) > m_followStepSize) || Mathf.Abs(offset.z) > m_followStepSize)
                {
                    Vector3 step = new Vector3(RoundToStep((int)offset.x), m_ignoreY ? 0 : RoundToStep((int)offset.y), RoundToStep((int)offset.z));

                    Vector3 targetPos = transform.position + step;

                    if (m_SmoothFactor > 0)
                        targetPos = Vector3.Lerp(targetPos, transform.position, m_SmoothFactor);

                    SetPosition(targetPos);
                }
            }

            if (m_copyYRotation)
            {
                float lookAngleY = m_followedObject.transform.rotation.eulerAngles.y;

                if (m_SmoothFactor > 0)
                    lookAngleY = Mathf.LerpAngle(lookAngleY, transform.rotation.eulerAngles.y, m_SmoothFactor);

                transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, lookAngleY, transform.rotation.eulerAngles.z);

            }
        }

    }
    int RoundToStep(int value)
    {
        if (value > 0)
        {
            // Positive values round up: with step 10, 23 becomes 10 * (32 / 10) = 30.
            return m_followStepSize * ((value + (m_followStepSize - 1)) / m_followStepSize);
        }
        // Zero and negative values truncate toward zero, so -23 becomes -20.
        return m_followStepSize * (value / m_followStepSize);
    }

    public static int RoundDown(int value)
    {
        return 10 * (value / 10);
    }

    void SetPosition(Vector3 newPos)
    {
        if (m_rigidBody2D != null)
        {
            // MovePosition lets physics carry out the move; the Vector3 converts to Vector2,
            // dropping z.
            m_rigidBody2D.MovePosition(newPos);
        }
        else
        {
            m_transform.position = newPos;

        }
    }
}
