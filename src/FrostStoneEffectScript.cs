/*
 * Plays a projectile from origin to target. Init aims the object along the two positions, shows
 * the muzzle and the projectile, and tweens the projectile to the target over effectTime with an
 * ease-in. On arrival it moves the impact particle to the target, shows it and removes the
 * projectile.
 */
using UnityEngine;

public class FrostStoneEffectScript : MonoBehaviour
{
    public GameObject impactParticle;
    public GameObject projectileParticle;
    public GameObject muzzleParticle;

    public void Init( BaseBlock origin, BaseBlock target, float effectTime)
    {
        
        transform.Aim(origin.transform.position, target.transform.position);
        

        projectileParticle.SetActive(true);
        muzzleParticle.SetActive(true);
        // The muzzle flash is destroyed 1.5 s later, whatever the flight time.
        Destroy(muzzleParticle, 1.5f);
        LeanTween.move(projectileParticle.gameObject, target.transform.position, effectTime)
            .setOnComplete(() =>
            {
                impactParticle.transform.position = target.transform.position;
                impactParticle.SetActive(true);
                Destroy(projectileParticle);
                // The impact stays for 2 s; the root object itself is not destroyed here.
                Destroy(impactParticle, 2);
            })
            .setEaseInQuart();
    }

    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {

    }
}
