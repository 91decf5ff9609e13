/*
 * Editor helper: an Odin Inspector button gives every bullet in AllBullet an inactive copy of the
 * yemie effect 2 units behind it and of the jiazhuzidan effect 1 unit ahead of it, both placed in
 * the bullet's local space.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class BulletEffBuilding : MonoBehaviour
{
    public GameObject yemie;
    public GameObject jiazhuzidan;
    public GameObject jiazhuzidan2;
    public GameObject dake01;
    public GameObject dake02;
    public GameObject[] AllBullet;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    [Button("给子弹增加特效")]
    public void AddEff()
    {
        // Each press adds another pair to every bullet; earlier copies are left in place.
        for (int i = 0; i < AllBullet.Length; i++)
        {
            GameObject yemieOBJ = Instantiate(yemie);
            GameObject jiazhuz = Instantiate(jiazhuzidan);

            yemieOBJ.transform.position = AllBullet[i].transform.position;
            // SetParent keeps the world position, so the local position, rotation and scale are
            // then overwritten to fix the offset and make the effect follow the bullet's rotation
            // and scale.
            yemieOBJ.transform.SetParent(AllBullet[i].transform);
            yemieOBJ.transform.localPosition = new Vector3(0, 0, -2);
            yemieOBJ.transform.localRotation = Quaternion.Euler(0, 0, 0);
            yemieOBJ.transform.localScale = new Vector3(1, 1, 1);
            yemieOBJ.SetActive(false);

            jiazhuz.transform.position = AllBullet[i].transform.position;
            jiazhuz.transform.SetParent(AllBullet[i].transform);
            jiazhuz.transform.localPosition = new Vector3(0, 0, 1);
            jiazhuz.transform.localRotation = Quaternion.Euler(0, 0, 0);
            jiazhuz.transform.localScale = new Vector3(1, 1, 1);
            jiazhuz.SetActive(false);
        }
    }
}
