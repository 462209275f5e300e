/*
 * A pickup that adds 3 ammunition, capped at 5, to a WaterbombLauncherControl that enters its
 * trigger, then destroys its parent, or itself if it has none. A full launcher gets a refusal
 * sound and a temporary "full" animator state instead. Waterbomb-tagged colliders only spawn the
 * full particles.
 */
using Player;
using UnityEngine;

public class CollectableEffect : MonoBehaviour {
    public GameObject Particles;
    public GameObject ParticlesFull;
    public AudioSource CannotCollectItem;
        
    void Start()
    {
        _anim = GetComponentInChildren<Animator>();
    }

    private WaterbombLauncherControl _launcher;
    private Animator _anim;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Waterbomb")
        {
            Instantiate(ParticlesFull, transform.position, transform.rotation);
            return;
        }
        _launcher = other.gameObject.GetComponent<WaterbombLauncherControl>();
        if (_launcher == null)
        {
            return;
        }
        // Only exactly 5 is refused; at 4 the pickup is still consumed and the sum 7 is clamped to
        // 5.
        if (_launcher.Ammunition == 5)
        {
            _anim.SetInteger("full",1);
            Instantiate(ParticlesFull, transform.position, transform.rotation);
            CannotCollectItem.Play();
            // Restarting the reset means repeated touches keep the full state until 0.3 seconds
            // after the last one.
            StopAllCoroutines();
            StartCoroutine(BackToNormal());
            return;
        }
        Instantiate(Particles, transform.position, transform.rotation);
        _launcher.Ammunition = Mathf.Min(5, _launcher.Ammunition + 3);
        Destroy(transform.parent == null?gameObject:transform.parent.gameObject);
    }

    System.Collections.IEnumerator BackToNormal()
    {
        yield return new WaitForSeconds(0.3f);
        _anim.SetInteger("full",0);
    }
}
