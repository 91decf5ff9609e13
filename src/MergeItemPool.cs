/*
 * Keeps three pools of reusable board objects: merged items, small drop boxes and big drop boxes.
 * Start creates twelve of each under this object, reset to the local origin with unit scale and no
 * rotation, and sets them inactive. Each Get method searches its list for an inactive object from
 * a rotating cursor, places it at the given local position and returns it still inactive. When
 * every object is in use and lockPoolSize is false, it instantiates a new one, adds it to the list
 * and returns it.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MergeItemPool : MonoBehaviour {

    public static MergeItemPool Instance;

    public GameObject mergeItem;
    public GameObject mergeSmallBoxItem;
    public GameObject mergeBigBoxItem;
    private int pooledAmount = 12;
    /// <summary>
    /// These lists hold every object made here. An object returns to its pool by being set
    /// inactive; nothing removes objects from the lists.
    /// </summary>
    private List<GameObject> pooledObjects = new List<GameObject>();
    private List<GameObject> pooledSmallObjects = new List<GameObject>();
    private List<GameObject> pooledBigObjects = new List<GameObject>();

    /// <summary>
    /// While false, a full pool grows by one object per request instead of returning null.
    /// </summary>
    private bool lockPoolSize = false;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start () {

       for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(mergeItem);
            obj.transform.SetParent(gameObject.transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.SetActive(false);
            pooledObjects.Add(obj);

            GameObject obj1 = Instantiate(mergeSmallBoxItem);
            obj1.transform.SetParent(gameObject.transform);
            obj1.transform.localPosition = Vector3.zero;
            obj1.transform.localScale = Vector3.one;
            obj1.transform.localEulerAngles = Vector3.zero;
            obj1.SetActive(false);
            pooledSmallObjects.Add(obj1);

            GameObject obj2 = Instantiate(mergeBigBoxItem);
            obj2.transform.SetParent(gameObject.transform);
            obj2.transform.localPosition = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
            obj2.transform.localEulerAngles = Vector3.zero;
            obj2.SetActive(false);
            pooledBigObjects.Add(obj2);
        }
    }

    /// <summary>
    /// The three Get methods share this one cursor, so a request on one pool moves where the next
    /// search of the others begins.
    /// </summary>
    private int currentIndex;

    public GameObject GetPooledObject(Vector3 pos)
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            // The search wraps around. With 12 objects and currentIndex 10, it checks 10, 11, 0, 1
            // and onward, and the next search starts just after the object returned.
            int index = (currentIndex + i) % pooledObjects.Count;
            if (!pooledObjects[index].activeInHierarchy)
            {
                currentIndex = (index + 1) % pooledObjects.Count;
                pooledObjects[index].transform.localPosition = pos;
                // The Animator is switched off on reuse; MergeItem.AddCoins enables it again
                // before setting its trigger.
                pooledObjects[index].GetComponent<Animator>().enabled = false;
                pooledObjects[index].transform.localScale = Vector3.one;
                pooledObjects[index].transform.localEulerAngles = Vector3.zero;
                return pooledObjects[index];
            }
        }

        if (!lockPoolSize)
        {
            // Made when the pool is full; it is returned active and at pos.
            GameObject obj = Instantiate(mergeItem);
            obj.transform.SetParent(gameObject.transform);
            obj.transform.localPosition = pos;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            pooledObjects.Add(obj);

            return obj;
        }
        return null;
    }

    
    public GameObject GetPooledSmallObject(Vector3 pos)
    {
        for (int i = 0; i < pooledSmallObjects.Count; i++)
        {
            int index = (currentIndex + i) % pooledSmallObjects.Count;
            if (!pooledSmallObjects[index].activeInHierarchy)
            {
                currentIndex = (index + 1) % pooledSmallObjects.Count;
                // Small boxes get the same placement reset as items, but no Animator change.
                pooledSmallObjects[index].transform.localPosition = pos;
                pooledSmallObjects[index].transform.localScale = Vector3.one;
                pooledSmallObjects[index].transform.localEulerAngles = Vector3.zero;
                return pooledSmallObjects[index];
            }
        }

        if (!lockPoolSize)
        {
            GameObject obj = Instantiate(mergeSmallBoxItem);
            obj.transform.SetParent(gameObject.transform);
            obj.transform.localPosition = pos;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            pooledSmallObjects.Add(obj);

            return obj;
        }
        return null;
    }

    public GameObject GetPooledBigObject(Vector3 pos)
    {
        for (int i = 0; i < pooledBigObjects.Count; i++)
        {
            int index = (currentIndex + i) % pooledBigObjects.Count;
            // The big-box search follows the same order as the other pools; active boxes are
            // skipped.
            if (!pooledBigObjects[index].activeInHierarchy)
            {
                currentIndex = (index + 1) % pooledBigObjects.Count;
                pooledBigObjects[index].transform.localPosition = pos;
                pooledBigObjects[index].transform.localScale = Vector3.one;
                pooledBigObjects[index].transform.localEulerAngles = Vector3.zero;
                return pooledBigObjects[index];
            }
        }

        if (!lockPoolSize)
        {
            // Unlike the boxes made in Start, a new box is not set inactive here before it is
            // returned.
            GameObject obj = Instantiate(mergeBigBoxItem);
            obj.transform.SetParent(gameObject.transform);
            obj.transform.localPosition = pos;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            pooledBigObjects.Add(obj);

            return obj;
        }
        return null;
    }
}
