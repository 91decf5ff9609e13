/*
 * Waits one second after the scene starts, then loads the scene at build index 1 through a
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SPManager : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(jumpLoad());
    }

    IEnumerator jumpLoad()
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(1);
    }

    void Update()
    {

    }
}
