/*
 * Fires a ring of projectiles from this object's position every spawnFrequency seconds. Each
 * projectile is a child of this transform, gets a 2D velocity outward at projectileSpeed and is
 * destroyed after 10 seconds.
 */
using UnityEngine;

public class RadialBulletController : MonoBehaviour
{
    [Header("Projectile Settings")]
    public int numberOfProjectiles;
    private const float radius = 1f;
    public float projectileSpeed;
    public GameObject ProjectilePrefab;
    public float spawnFrequency = 5f;

    [Header("Private Variables")]
    private Vector3 startPoint;
    private float bulletTimer;

    // Start is called before the first frame update
    void Start()
    {
        bulletTimer = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - bulletTimer >= spawnFrequency)
        {
            startPoint = transform.position;

            SpawnProjectile(numberOfProjectiles);

            bulletTimer = Time.time;
        }
    }

    private void SpawnProjectile(int _numberOfProjectiles)
    {
        // Angles are evenly spaced and measured clockwise from up, since sine gives x and cosine
        // gives y, so with 4 projectiles they fly up, right, down and left. With 0 projectiles the
        // loop does not run.
        var angle = 360f / _numberOfProjectiles;
        var currentAngle = 0f;

        for (int i = 0; i <= _numberOfProjectiles - 1; i++)
        {
            var x = startPoint.x + Mathf.Sin((currentAngle * Mathf.PI) / 180) * radius;
            var y = startPoint.y + Mathf.Cos((currentAngle * Mathf.PI) / 180) * radius;
            var _velocity = (new Vector3(x, y, 0f) - startPoint).normalized * projectileSpeed;


            var projectile = Instantiate(original: ProjectilePrefab, startPoint, Quaternion.identity, transform);
            projectile.GetComponent<Rigidbody2D>().velocity = new Vector3(_velocity.x, _velocity.y, 0f);

            Destroy(projectile, 10f);

            currentAngle += angle;
        }
    }
}
