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
        if (this.train == null)
        {
            this.train = GameObject.Find("train");
            this.tyre1 = this.train.transform.FindChild("TrainTyre1").gameObject;
            this.tyre2 = this.train.transform.FindChild("TrainTyre2").gameObject;
            this.tyre3 = this.train.transform.FindChild("TrainTyre3").gameObject;
        }
        Vector3 vector3 = base.gameObject.transform.GetChild(0).position;
        Bullet bulletPrefab = ObjectPool.Spawn<Bullet>(this.BulletPrefab, vector3, base.transform.rotation);
        Physics.IgnoreCollision(bulletPrefab.collider, this.train.collider);
        Physics.IgnoreCollision(bulletPrefab.collider, this.tyre1.collider);
        Physics.IgnoreCollision(bulletPrefab.collider, this.tyre2.collider);
        Physics.IgnoreCollision(bulletPrefab.collider, this.tyre3.collider);
        bulletPrefab.gameObject.GetComponent<tk2dSprite>().spriteId = 16;
        bulletPrefab.resetBullet();
        Vector3 vector31 = (vector3 - base.transform.position).normalized;
        Vector3 vector32 = new Vector3(vector31.x, vector31.y, 0f);
        bulletPrefab.gameObject.rigidbody.AddForce(vector32 * this.bulletSpeed, ForceMode.Impulse);
        this.SmokeAnimator.SetActive(true);
        this.SmokeAnimator.audio.Play();
    }
}
