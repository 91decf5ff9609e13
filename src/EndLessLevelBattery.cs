/*
 * Runs one collectible battery in the endless level and returns it to the EndLessLevel manager for
 * reuse. A trigger from PlayerChild counts a prop, plays the effects, hides the mesh and adds
 * normal or super volume. A battery that falls behind the player on z is also returned. In either
 * case, hide waits one second, restores the mesh and flags, then calls RebackBattery.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndLessLevelBattery : MonoBehaviour
{
    public BatteryType batteryTyp;
    public ParticleSystem Particle;

    private EndLessLevel endLessLevelMamager;
    private Transform player;
    private bool isBack;

    private bool isPlayEffect;

    private void Start()
    {
        // Found by object name, so an object named EndLessLevelGameManger must exist in the scene.
        endLessLevelMamager = GameObject.Find("EndLessLevelGameManger").GetComponent<EndLessLevel>();

        if (UIManager._instance.isGameOver == false)
        {
            player = GameObject.FindGameObjectWithTag("PlayerReal").transform;
        }
    }

    private void Update()
    {
        if (UIManager._instance.isGameOver == false && player != null)
        {
            if (transform.position.z < player.transform.position.z && isBack == false)
            {
                // isBack stops a new hide coroutine from starting every frame once the battery is
                // behind the player.
                isBack = true;
                StartCoroutine(hide());
            }
        }
        else
        {
            // While no player has been found, Update retries the tag lookup every frame until the
            // game is over.
            if (UIManager._instance.isGameOver == false)
            {
                player = GameObject.FindGameObjectWithTag("PlayerReal").transform;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("电池进入 " + other.tag);
        if (other.tag == "PlayerChild")
        {
            // PropCount, the volume and the sound are all held back by isPlayEffect.
            PlayerEffect();
        }
    }

    private void PlayerEffect()
    {
        if(!isPlayEffect)
        {
            isPlayEffect = true;
            EndLessLevel.Instance.PropCount = EndLessLevel.Instance.PropCount + 1;
            Particle.Play();
            UtilsCtrl.Instance.Vibrate(0);
            GetComponent<MeshRenderer>().enabled = false;
            if (batteryTyp == BatteryType.Normal)
            {
                endLessLevelMamager.AddNormalBatteryVolum();
                AudioCtrl.Instance.PlaySfx(AudioSFXType.GAINSMALLBATTERY);
            }
            else if(batteryTyp == BatteryType.Super)
            {
                endLessLevelMamager.AddSuperBatteryVolum();
                AudioCtrl.Instance.PlaySfx(AudioSFXType.GAINBIGBATTERY);
            }
            StartCoroutine(hide());
        }
    }

    public IEnumerator hide()
    {
        yield return new WaitForSeconds(1f);
        isPlayEffect = false;
        isBack = false;
        // The flags and mesh are restored before the hand-back, so a reused battery starts visible
        // and collectible.
        this.GetComponent<MeshRenderer>().enabled = true;
        endLessLevelMamager.RebackBattery(this.gameObject, batteryTyp);
    }
}
