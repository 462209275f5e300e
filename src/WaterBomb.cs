/*
 * Flies a thrown water bomb along an arc toward a ground-level point ahead of it, and turns the
 * first tagged contact into a hit or a miss. Start reads the throw distance, angle and force from
 * the balancing values and then starts the flight coroutine. Water spawns a miss effect, while
 * stage, players, obstacles and environment spawn an explosion and a knockback area carrying the
 * launcher's layer. In every case the bomb then destroys itself, and it also does so at round end
 * or game finish.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

public class WaterBomb : MonoBehaviour
{
    public GameObject ExplosionParticlesPrefab;
    public GameObject WaterbombKnockbackAoePrefab;
    public GameObject MissParticlePrefab;
    public AudioMixerGroup Sfx;
    public AudioClip HitSound;
    public AudioClip MissSound;

    /// <summary>
    /// Handed to the knockback area's OriginalPlayerLayerMask in CreateKnockback.
    /// </summary>
    [HideInInspector]public int LayerOfPlayerOriginallyLaunchedFrom;
    [HideInInspector]public float TimeAtIntialization;

    private Rigidbody _rigidbody;

    private Vector3 _target;
    /// <summary>
    /// Both defaults are overwritten from the balancing values in Start.
    /// </summary>
    private float _firingAngle = 45.0f;
    private float _speed = 9.8f;

    private void Awake()
    {
        Game.OnStateChanged += GameStateChangedHandler;
    }

    private void OnDestroy()
    {
        Game.OnStateChanged -= GameStateChangedHandler;
    }

    private void GameStateChangedHandler(GameStates state)
    {
        if (state == GameStates.RoundEnd || state == GameStates.GameFinished)
        {
            // Physics is switched off first because Destroy only takes effect at the end of the
            // frame, which leaves time for more contacts.
            _rigidbody.isKinematic = true;
            _rigidbody.detectCollisions = false;
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
        Vector3 tmpTargetPos = transform.position + transform.forward * BalancingValuesManager.BalancingValues.ThrowDistance;
        // Y is forced to zero, so the target lies on the ground plane: from (2,1,0) facing +z with
        // ThrowDistance 10, the target is (2,0,10).
        _target = new Vector3(tmpTargetPos.x, 0.0f, tmpTargetPos.z);
        _firingAngle = BalancingValuesManager.BalancingValues.ThrowAngle;
        _speed = BalancingValuesManager.BalancingValues.ThrowForce;
        StartCoroutine(SimulateProjectile());
    }

    void OnCollisionEnter(Collision collision)
    {
        OnCollision(collision.gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        OnCollision(other.gameObject);
    }

    private void OnCollision(GameObject other)
    {
        // Untagged objects and other bombs are ignored, while any other tag still destroys the
        // bomb without an effect.
        if (other.CompareTag("Untagged") || other.CompareTag("Waterbomb"))
        {
            return;
        }

        if(other.CompareTag("Water"))
        {
            CreateMiss();
        }  
        else if (other.CompareTag("Stage") || other.CompareTag("Player") || other.CompareTag("Obstacle") || other.CompareTag("Environment"))
        {
            CreateKnockback();
        }

        SelfDestruct();
    }

    private void SelfDestruct()
    {
        Destroy(gameObject);
    }

    private void CreateKnockback()
    {
        AudioClipUtil.PlayOnce(HitSound, Sfx);
        Instantiate(ExplosionParticlesPrefab, transform.position, ExplosionParticlesPrefab.transform.rotation);
        GameObject aoe = Instantiate(WaterbombKnockbackAoePrefab, transform.position, Quaternion.identity);
        WaterbombKnockbackAoe aoeComponent = aoe.GetComponent<WaterbombKnockbackAoe>();
        aoeComponent.OriginalPlayerLayerMask = LayerOfPlayerOriginallyLaunchedFrom;
    }

    private void CreateMiss()
    {
        AudioClipUtil.PlayOnce(MissSound, Sfx);
        Instantiate(MissParticlePrefab, transform.position, ExplosionParticlesPrefab.transform.rotation);
    }

    IEnumerator SimulateProjectile()
    {
        // The bomb is lifted before the distance is measured, so the distance includes the start
        // height.
        transform.position += new Vector3(0.0f, BalancingValuesManager.BalancingValues.WaterbombStartHeight, 0.0f);
        // Short distance between start and target
        var target_Distance = Vector3.Distance(transform.position, _target);
        // Velocity needed to make the shot
        var projectile_Velocity = target_Distance / (Mathf.Sin(2 * _firingAngle * Mathf.Deg2Rad) / _speed);
        // Extract the X  Z componenent of velocity
        float Vx = Mathf.Sqrt(projectile_Velocity) * Mathf.Cos(_firingAngle * Mathf.Deg2Rad);
        // This is the range formula R = v²·sin2θ / g with _speed as g, so projectile_Velocity is
        // v²; with distance 10, angle 45 and speed 9.8, v² is 98 and Vx = Vy ≈ 7.
        float Vy = Mathf.Sqrt(projectile_Velocity) * Mathf.Sin(_firingAngle * Mathf.Deg2Rad);
        // Horizontal time plus two physics steps of margin: 10 / 7 ≈ 1.43 s, plus 0.04 s at a 0.02
        // step.
        var flightDuration = target_Distance / Vx + Time.fixedDeltaTime * 2.0f;

        // Rotate projectile to face the target
        _rigidbody.rotation = Quaternion.LookRotation(_target - transform.position);

        float elapse_time = 0;
        while (elapse_time < flightDuration)
        {
            // Move along Vx (relative to barrel) from inital position
            Vector3 newPosition = _rigidbody.position +
                (transform.TransformDirection(new Vector3(0.0f, Vy - _speed * elapse_time, Vx) * Time.fixedDeltaTime));

            // The local step has vertical speed Vy minus _speed times the elapsed time, and
            // TransformDirection aligns it with the facing set above.
            _rigidbody.MovePosition(newPosition);
            elapse_time += Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }
        // This is reached only when no contact ended the flight first.
        Debug.LogWarning("Time ran out" + (flightDuration - elapse_time));
        SelfDestruct();
    }
}
