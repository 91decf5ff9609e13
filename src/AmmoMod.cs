/*
 * Shows the model of the chosen ammo by enabling one child of weapons and disabling the one shown
 * before. HideAmmo hides the whole group. Instance is set in Awake so other scripts can reach it.
 */
using UnityEngine;

public class AmmoMod : MonoBehaviour {

    public static AmmoMod Instance;
    public Transform weapons;
    private Transform currWeapon;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start () {
		
	}

    public void ShowAmmo(int selectedAmmo)
    {
        weapons.gameObject.SetActive(true);
        if(currWeapon != null)
        {
            currWeapon.gameObject.SetActive(false);
        }
        // selectedAmmo is a child index, so weapons needs a child at every index passed in.
        currWeapon = weapons.GetChild(selectedAmmo);
        currWeapon.gameObject.SetActive(true);
    }

    public void HideAmmo()
    {
        weapons.gameObject.SetActive(false);
    }
    
    // Update is called once per frame
    void Update () {
		
	}
}
