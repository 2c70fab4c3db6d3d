using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeliMainWingSpin : MonoBehaviour
{


    public GameObject backFan;
    public GameObject topfan;
    public float wingsSpeed = 1000;
    public GameObject heliMuzzelFlash;
    private GameObject prefebgunBullet;
    public GameObject gunBullet;

    public static bool isWait;

    public GameObject targetPoint;
    public static bool isFire = true;

    public PlayerRotation SPlayerRotation;
    private bool isBlink;


   

    // Update is called once per frame
    void Update()
    {
        backFan.transform.Rotate(wingsSpeed * Time.deltaTime, 0, 0);
        topfan.transform.Rotate(0, 0, wingsSpeed * Time.deltaTime);
        if (HeliInstantiate.isRotateTowardsPlayer == true)
        {
            // A new blink starts once the last has ended. Each run shows the flash for one second
            // and then hides it.
            if (!isBlink)
            {
                StartCoroutine(blink());
            }
            // Only the exact string "False" mutes the gun. Any other value, including an unset
            // key, turns the sound on.
            if (PlayerPrefs.GetString("SoundOn") == "False")
            {
                this.transform.Find("Gun/HeliGunSound").gameObject.SetActive(false);
            }
            else
            {
                this.transform.Find("Gun/HeliGunSound").gameObject.SetActive(true);
            }
        }
        if (HeliInstantiate.isRotateTowardsPlayer == false)
        {
            this.transform.Find("Gun/muzzleFlash").gameObject.SetActive(false);
            this.transform.Find("Gun/HeliGunSound").gameObject.SetActive(false);
        }
        // Last, so that a pause silences the gun whatever the blocks above set.
        if(SPlayerRotation.isPause == true)
        {
            this.transform.Find("Gun/HeliGunSound").gameObject.SetActive(false);
        }

    }

    public IEnumerator blink()
    {
        isBlink = true;
        this.transform.Find("Gun/muzzleFlash").gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        this.transform.Find("Gun/muzzleFlash").gameObject.SetActive(false);
        isBlink = false;

    }


}
