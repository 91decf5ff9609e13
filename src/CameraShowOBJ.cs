/*
 * Moves its object upward while the car is in the normal state. Every 0.05 seconds it places the
 * children of "OBJCamera" at the object's screen position plus an offset, showing them only when
 * that position lies off-screen and hiding them otherwise.
 */
using UnityEngine;

public class CameraShowOBJ : MonoBehaviour
{
    public  float xOffset;//向X坐标偏移多少
    public float yOffset;//同理
    public GameObject OBJCamera;
    // Start is called before the first frame update
    void Start()
    {
        OBJCamera = GameObject.Find("OBJCamera");
        // The method is invoked by its name string, so renaming ShowOBJ stops the updates without
        // any compile error.
        InvokeRepeating("ShowOBJ", 0.01f, 0.05f);
    }

    // Update is called once per frame
    void Update()
    {
        if (CarMove._instance.state == CarMove.CarState_Normal)
        {
            transform.Translate(Vector3.up * 35 * Time.deltaTime);
        }
    }
    public void ShowOBJ()
    {

        //此处注意，如果挂载对象和Camera一样的话就不用取了，直接Camera.main.WorldToScreenPoint(Targetform.position);可以直接拿到UI的XY坐标,camera.main是获取主相机功能
        Vector2 pos =Camera.main.WorldToScreenPoint(transform.position);
        for (int i = 0; i < OBJCamera.transform.childCount; i++)
        {
            OBJCamera.transform.GetChild(i).transform.position = pos + new Vector2(xOffset, yOffset);
            if (pos.x > Screen.width || pos.x < 0 || pos.y > Screen.height || pos.y < 0)
            {
                OBJCamera.transform.GetChild(i).gameObject.SetActive(true);
                print("111111111111");
            }
            else
            {
                OBJCamera.transform.GetChild(i).gameObject.SetActive(false);
                print("2222222222222");
            }
        }
       
    }
}
