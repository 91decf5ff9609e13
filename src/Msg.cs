/*
 * Pop-up message box reached through the static Instance set in Awake. ShowMsg sets the text and
 * fires an animator trigger, and isDelay selects which trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class Msg : MonoBehaviour
{
    public Text msgText;

    private static Msg msgInstance;
    public static Msg Instance
    {
        get { return msgInstance; }
    }

    private void Awake()
    {
        msgInstance = this;
    }

    void Start()
    {
        transform.localScale = Vector3.zero;
    }

    public void ShowMsg(string msg, bool isDelay = false)
    {
        // Goes back to zero scale, as in Start, before the animator plays again.
        transform.localScale = Vector3.zero;

        msgText.text = msg;

        GetComponent<Animator>().enabled = true;

        if (isDelay)
        {
            GetComponent<Animator>().SetTrigger("AnimTrigger1");
        }
        else
        {
            GetComponent<Animator>().SetTrigger("AnimTrigger");
            GetComponent<Animator>().SetInteger("AnimState", 0);
        }
    }
}
