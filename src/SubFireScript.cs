/*
 * Fires a pooled bullet from this object's first child, in the direction from the object's origin
 * to that child, and plays a smoke animation with its sound. Collisions between the bullet and the
 * scene's train and its three tyres are switched off so the shot does not hit its own vehicle.
 */
using UnityEngine;

public class SubFireScript : MonoBehaviour
{
    [SerializeField]
    private Bullet BulletPrefab;

    [SerializeField]
    private GameObject SmokeAnimator;

    private GameObject train;

    private GameObject tyre1;

    private GameObject tyre2;

    private GameObject tyre3;

    public float bulletSpeed = 800f;

    private void Start()
    {
        this.train = GameObject.Find("train");
        this.tyre1 = this.train.transform.FindChild("TrainTyre1").gameObject;
        this.tyre2 = this.train.transform.FindChild("TrainTyre2").gameObject;
        this.tyre3 = this.train.transform.FindChild("TrainTyre3").gameObject;
    }

    private void Update()
    {
    }

    public void Fire()
    {
        // Looks the train up again if Fire runs before Start or after the reference was lost; this
        // needs an object named train with children TrainTyre1 to TrainTyre3.
        if (this.train == null)
        {
            this.train = GameObject.Find("train");
            this.tyre1 = this.train.transform.FindChild("TrainTyre1").gameObject;
            this.tyre2 = this.train.transform.FindChild("TrainTyre2").gameObject;
            this.tyre3 = this.train.transform.FindChild("TrainTyre3").gameObject;
        }
        Vector3 spawnPosition = base.gameObject.transform.GetChild(0).position;
        Bullet bullet = ObjectPool.Spawn<Bullet>(this.BulletPrefab, spawnPosition, base.transform.rotation);
        Physics.IgnoreCollision(bullet.collider, this.train.collider);
        Physics.IgnoreCollision(bullet.collider, this.tyre1.collider);
        Physics.IgnoreCollision(bullet.collider, this.tyre2.collider);
        Physics.IgnoreCollision(bullet.collider, this.tyre3.collider);
        bullet.gameObject.GetComponent<tk2dSprite>().spriteId = 16;
        bullet.resetBullet();
        // The direction runs from this object to its muzzle child, with z dropped so the impulse
        // stays in the 2D plane. It is normalised, so bulletSpeed alone sets the strength.
        Vector3 forward = (spawnPosition - base.transform.position).normalized;
        Vector3 forceForward = new Vector3(forward.x, forward.y, 0f);
        bullet.gameObject.rigidbody.AddForce(forceForward * this.bulletSpeed, ForceMode.Impulse);
        this.SmokeAnimator.SetActive(true);
        this.SmokeAnimator.audio.Play();
    }
}
