/*
 * Plays the end-of-level camera sequence with Cinemachine. Awake records the player's positions
 * and creates a virtual camera at the main camera's pose. Start plays a firework sound, moves this
 * object behind the player and picks a chain of coroutines. Each step changes the CinemachineBrain
 * default blend before enabling the next virtual camera, and the last step calls FinshCallBack.
 */
using Cinemachine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameOverCamera : MonoBehaviour
{
    private Vector3 playerPos;
    private Vector3 playerChildPos;
    public GameObject camera0;
    public GameObject camera1;
    public GameObject camera2;
    public GameObject camera3;
    public GameObject camera4;
    public GameObject camera5;
    private Transform mainCamera;
    public System.Action FinshCallBack;

    private void Awake()
    {
        DOTween.Init();
        // Positions are captured once here, so later player movement does not affect the sequence.
        playerPos = GameObject.FindGameObjectWithTag("PlayerReal").transform.position;
        playerChildPos = GameObject.FindGameObjectWithTag("PlayerReal").transform.GetChild(0).position;
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        // Replaces any inspector-assigned camera0 with a new object that copies the main camera's
        // transform.
        camera0 = new GameObject("Camera");
        camera0.AddComponent<CinemachineVirtualCamera>();
        camera0.transform.position = mainCamera.transform.position;
        camera0.transform.localRotation = mainCamera.transform.localRotation;
        camera0.transform.localScale = mainCamera.transform.localScale;
    }
    private void Start()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.FIREWORK);
        // X comes from the player's first child, and y and z from the player root, pulled 7 units
        // back: a root at z 20 puts this object at z 13.
        transform.position = new Vector3(playerChildPos.x, playerPos.y, playerPos.z - 7f);
        // When every level enemy was dropped, the short chain runs, about 1.2 s to the callback
        // (0.1 + 0.1 + 1). Otherwise camera2, camera3, camera5 and camera1 run in turn, about 3.11
        // s (0.1 + 1 + 1 + 0.01 + 1).
        if (UIManager._instance.DropEnemyCount >= UIManager._instance.CurrentLVEnemyCount)
        {
            StartCoroutine(camera2Animation_2());
        }
        else
        {
            StartCoroutine(camera2Animation());
        }
    }

    public IEnumerator camera1Animation()
    {
        yield return new WaitForSeconds(0.01f);
        camera1.SetActive(true);
        yield return new WaitForSeconds(1f);

        if(FinshCallBack!=null)
        {
            FinshCallBack();
        }
    }

    public IEnumerator camera2Animation()
    {
        yield return new WaitForSeconds(0.1f);
        // The blend time is set before the camera is enabled so that this switch uses it.
        mainCamera.gameObject.GetComponent<CinemachineBrain>().m_DefaultBlend.m_Time = 1.5f;
        camera2.SetActive(true);

        StartCoroutine(camera3Animation());
    }

    public IEnumerator camera3Animation()
    {
        yield return new WaitForSeconds(1f);
        mainCamera.gameObject.GetComponent<CinemachineBrain>().m_DefaultBlend.m_Time = 1.5f;
        camera3.SetActive(true);

        StartCoroutine(camera5Animation());
    }

    public IEnumerator camera5Animation()
    {
        yield return new WaitForSeconds(1f);
        // The final switch eases in and out over 0.7 s, shorter than the 1.5 s blends before it.
        mainCamera.gameObject.GetComponent<CinemachineBrain>().m_DefaultBlend.m_Style = CinemachineBlendDefinition.Style.EaseInOut;
        mainCamera.gameObject.GetComponent<CinemachineBrain>().m_DefaultBlend.m_Time = 0.7f;
        camera5.SetActive(true);

        StartCoroutine(camera1Animation());
    }

    public IEnumerator camera2Animation_2()
    {
        yield return new WaitForSeconds(0.1f);
        mainCamera.gameObject.GetComponent<CinemachineBrain>().m_DefaultBlend.m_Style = CinemachineBlendDefinition.Style.EaseInOut;
        mainCamera.gameObject.GetComponent<CinemachineBrain>().m_DefaultBlend.m_Time = 1.2f;
        camera2.SetActive(true);
        StartCoroutine(camera4Animation_4());
    }

    public IEnumerator camera4Animation_4()
    {
        yield return new WaitForSeconds(0.1f);
        camera1.SetActive(true);
        yield return new WaitForSeconds(1f);
        if (FinshCallBack != null)
        {
            FinshCallBack();
        }
    }


}
