/*
 * Loads build-index scene 1 asynchronously with activation held back, shows the progress as a fill
 * bar and a percentage, and sets isLoading once the bar is full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;

public class Loading : MonoBehaviour {
    public static Loading _instance;

    public  AsyncOperation async;

    public Image SliderValue;

    public bool isLoading;

    public Text loadtext;


    public float loadnum;

    private void Awake()
    {
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadScene());
    }

    // Update is called once per frame
    void Update()
    {
        // Progress pauses at 0.9 while activation is held back, so the added 0.1 lets the bar
        // reach 1.
        SliderValue.fillAmount = async.progress + 0.1f;

        loadnum = SliderValue.fillAmount;
        loadtext.text = loadnum * 100 + "%";
        if (SliderValue.fillAmount == 1)
        {
            isLoading = true;
        }



    }

    IEnumerator LoadScene()
    {
        async = SceneManager.LoadSceneAsync(1);
        async.allowSceneActivation = false;
        yield return async;
    }
}
