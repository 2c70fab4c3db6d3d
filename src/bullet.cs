/*
 * On any collision, hides the object that was hit and the hitTarget object, and spawns an
 * explosion at the bullet's position that is destroyed three seconds later. The "Container" tag
 * check leads to the same actions in both branches.
 */
using UnityEngine;

public class bullet : MonoBehaviour
{
    public  Transform hitTarget;
    public GameObject prefebExplosion;

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        GameObject explosion;
        if (collision.gameObject.tag == "Container")
        {
            collision.gameObject.SetActive(false);
            hitTarget.gameObject.SetActive(false);
            explosion = (GameObject)Instantiate(prefebExplosion, this.transform.position, this.transform.rotation);
            // The three-second delay destroys only the spawned clone, not prefebExplosion.
            Destroy(explosion, 3);
        }
        else
        {
            collision.gameObject.SetActive(false);
            hitTarget.gameObject.SetActive(false);
            explosion = (GameObject)Instantiate(prefebExplosion, this.transform.position, this.transform.rotation);
            Destroy(explosion, 3);

        }
    }

}
