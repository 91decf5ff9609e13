/*
 * Holds two separate arrays of Unity GameObjects, kept apart as Type_1 and Type_2.
 */
using UnityEngine;

public class TaskCrol
{
    public GameObject[] Type_1;

    public GameObject[] Type_2;
}
