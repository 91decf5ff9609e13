/*
 * Drives a glass pane's break animation and keeps a static handle to the latest instance. On Awake
 * it stores the local position and rotation of each child under its sixth child, unless those
 * lists were already filled. The Broken methods pin the Animator to a fixed fraction of the
 * BL_Break clip: 0, 0.4, 0.6, 0.8 and 1. Only BrokenFive sets the speed back to 1, so after it the
 * clip plays on.
 */
using System.Collections.Generic;
using UnityEngine;

public class Glass : MonoBehaviour
{
    public List<Vector3> GlassChildLocalPos = new List<Vector3>();
    public List<Quaternion> GlassChildLocalRotation = new List<Quaternion>();
    public static Glass _instance;
    public   float GlassHp;
    // Start is called before the first frame update
    private void Awake()
    {
        _instance = this;
        // Lists filled in the Inspector are kept as they are; otherwise index i in both lists
        // matches child i.
        if(GlassChildLocalPos.Count==0)
        {
            for(int i=0;i< transform.GetChild(5).childCount;i++)
            {
                GlassChildLocalPos.Add(transform.GetChild(5).GetChild(i).localPosition);
                GlassChildLocalRotation.Add(transform.GetChild(5).GetChild(i).localRotation);
            }

        }   
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void BrokenHUIFU()
    {
        GetComponent<Animator>().speed = 0;
        GetComponent<Animator>().Play("BL_Break", 0, 0f);
    }

    public void BrokenOne()
    {
        GetComponent<Animator>().speed = 0;
        GetComponent<Animator>().Play("BL_Break", 0, 0.4f);
    }
    public void BrokenTwo()
    {
        GetComponent<Animator>().speed = 0;
        GetComponent<Animator>().Play("BL_Break", 0, 0.6f);

    }
    public void BrokenThree()
    {
        GetComponent<Animator>().speed = 0;
        GetComponent<Animator>().Play("BL_Break", 0, 0.8f);

    }
    public void BrokenFour()
    {
        GetComponent<Animator>().speed = 0;
        GetComponent<Animator>().Play("BL_Break", 0, 1f);
    }
    public void BrokenFive()
    {
        GetComponent<Animator>().speed = 1;
        GetComponent<Animator>().Play("BL_Break", 0, 1f);
    }
}
