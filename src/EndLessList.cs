/*
 * Serializable phase rows for the endless level, wrapped in an array field named data for Unity's
 * serializer.
 */
using System;
using UnityEngine;

[Serializable]
public class EndLessItem
{
    public int phaseid;
    public int nums;
    public int intervalmax;
    public int intervallow;
    public int intercalcell;
    public float initprobability;
    public float movedistance;
}

[Serializable]
public class EndLessList
{
    public EndLessItem[] data;
}
