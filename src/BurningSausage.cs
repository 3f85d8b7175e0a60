/*
 * Drives a bouncing rigidbody with explosion impulses. Each collision pushes it away from the
 * contact point. A looping timer adds one synchronized push per cycle while the body is below a
 * height threshold. OnEnable resets the velocity and the cycle clock. Every push moves and plays
 * an optional particle emitter at the force point.
 */
using UnityEngine;

public class BurningSausage : MonoBehaviour
{
    public Vector3 m_initialVelocity;

    public Vector2 m_explosionForceMinMax;
    public Vector2 m_syncExplosionForceMinMax;
    public GameObject m_collisionParticleEmitterObject;

    ParticleSystem m_collisionParticles;

    public float m_explosionRadius = 1;
    public float m_syncExplosionRadius = 1;

    public float m_syncForceTime;
    public float m_syncForceLoopLength;
    public Vector3 m_syncForcePositionOffset;
    public float m_syncForceYTreshold;

    public GameObject m_meshObject;
    

    float m_syncStartTime;
    Bounds m_sausageBounderies;

    public bool m_syncActive = true;
    bool m_syncTriggered;


    Rigidbody m_rigidbody;

    // Use this for initialization
    void Start()
    {

        m_rigidbody = GetComponent<Rigidbody>();

        if (m_collisionParticleEmitterObject != null)
        {
            m_collisionParticles = m_collisionParticleEmitterObject.GetComponent<ParticleSystem>();
        }


        m_sausageBounderies = m_meshObject.GetComponent<MeshFilter>().mesh.bounds;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_syncActive)
        {
            // Time within the current cycle; e.g. loop 3, sync time 2 and 7.5 s since enable give
            // 1.5, so there is no push yet and the latch resets.
            float timeThisFrame = (Time.time - m_syncStartTime) % m_syncForceLoopLength;

            if (timeThisFrame > m_syncForceTime)
            {
                
                
                // The latch allows one push per cycle and clears when the cycle wraps below
                // m_syncForceTime; a body above the threshold can still trigger later in the same
                // window.
                if (!m_syncTriggered)
                {
                    if (m_rigidbody.position.y < m_syncForceYTreshold)
                    {

                        // Random.value adds 0 to 1 on each axis, so the push origin varies inside
                        // a unit cube past the offset.
                        Vector3 explosionPosition = m_rigidbody.position + m_syncForcePositionOffset + new Vector3(Random.value,Random.value,Random.value);




                        MakeExplosion(Random.Range(m_syncExplosionForceMinMax.x, m_syncExplosionForceMinMax.y), explosionPosition, m_syncExplosionRadius);
                        m_syncTriggered = true;

                        Debug.Log("sync " + Time.time);
                    }
                }
            }
            else
            {

                m_syncTriggered = false;
            }
        }
    }

    private void OnEnable()
    {
        // m_rigidbody is set in Start, so this guard skips the velocity reset until Start has run.
        if (m_rigidbody != null)
        {
            m_rigidbody.velocity = m_initialVelocity;
        }


        m_syncStartTime = Time.time;
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Only the first contact point is used.
        Vector3 collisionPosition = collision.contacts[0].point;

        MakeExplosion(Random.Range(m_explosionForceMinMax.x, m_explosionForceMinMax.y), collisionPosition, m_explosionRadius);
    }

    void MakeExplosion(float explosionForce, Vector3 forcePosition, float radius)
    {
        m_rigidbody.AddExplosionForce(explosionForce, forcePosition, radius);

        if (m_collisionParticles != null)
        {
            m_collisionParticleEmitterObject.transform.position = forcePosition;

            m_collisionParticles.Play();
        }
    }


}
