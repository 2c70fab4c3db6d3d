/*
 * Spins the two rotor objects every frame and, while HeliInstantiate reports the helicopter facing
 * the player and isWait is set, shows the gun's muzzle flash and fires a single reused bullet
 * object. Fire aims and pushes that bullet, waits two seconds, hides it and puts it back above the
 * muzzle flash. The static isFire flag keeps a second Fire from starting until the running one
 * ends, and being static it is shared by every instance of this class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeliGunController : MonoBehaviour
{


    public GameObject backFan;
    public GameObject topfan;
    public float wingsSpeed = 1000;
    public GameObject heliMuzzelFlash;
    public GameObject prefebgunBullet;
    public GameObject gunBullet;

    public static bool isWait;
    public int waitTime;

    public GameObject targetPoint;

    public static bool isFire = true;


  

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps spin frame-rate independent: at 1000 and 60 fps each fan
        // turns about 16.7 degrees a frame.
        backFan.transform.Rotate(wingsSpeed * Time.deltaTime, 0, 0);
        topfan.transform.Rotate(0, 0, wingsSpeed * Time.deltaTime);
        if (HeliInstantiate.isRotateTowardsPlayer == true && isWait == true)
        {
            this.transform.Find("Gun/muzzleFlash").gameObject.SetActive(true);
            // This method only ever switches the sound child off, so once muted it stays inactive
            // here.
            if(PlayerPrefs.GetString("SoundOn") == "False")
            {
               this.transform.Find("Gun/muzzleFlash/HeliGunSound").gameObject.SetActive(false);
            }
           

            if (isFire)
            {
                StartCoroutine(Fire());
            }
        }
        if (HeliInstantiate.isRotateTowardsPlayer == false)
        {
            this.transform.Find("Gun/muzzleFlash").gameObject.SetActive(false);
        }


    }

    public IEnumerator Fire()
    {
        isFire = false;
        prefebgunBullet.SetActive(true);
        var targetRotation = Quaternion.LookRotation(targetPoint.transform.position - prefebgunBullet.gameObject.transform.position, Vector3.up);
        // With t = deltaTime * 2 and one call per shot, the bullet turns only about 3% of the way
        // toward the target at 60 fps.
        prefebgunBullet.transform.rotation = Quaternion.Slerp(prefebgunBullet.transform.rotation, targetRotation, Time.deltaTime * 2);
        prefebgunBullet.rigidbody.AddForce(transform.TransformDirection(Vector3.forward * 50000));
        yield return new WaitForSeconds(2);
        prefebgunBullet.SetActive(false);
        // Resets the bullet 5 units above the muzzle flash, ready for the next Fire.
        prefebgunBullet.transform.position = heliMuzzelFlash.transform.position + new Vector3(0, 5, 0);
        isFire = true;
    }

}
