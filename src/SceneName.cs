/*
 * Finds the SceneNamePos anchor in Start. SceneNameFly stops the Animator, moves the title to the
 * anchor in 0.7 s while shrinking it to 0.4 scale, then shows the menu and hides the title parent.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SceneName : MonoBehaviour
{
    public GameObject SceneNamePos;
    void Start()
    {
        SceneNamePos = GameObject.Find("SceneNamePos");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void SceneNameFly()
    {
        GetComponent<Animator>().enabled = false;
        transform.DOMove(SceneNamePos.transform.position, 0.7f).OnComplete(delegate { UIManager._instance.MenuUI.SetActive(true); UIManager._instance.SceneNameParent.SetActive(false); });
        transform.DOScale(new Vector3(0.4f, 0.4f, 0.4f),0.3f);
    }
}
