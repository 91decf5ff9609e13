/*
 * Holds the GoldBoxModle rows whose Weight fields GoldBox rolls against; the list starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldBoxData
{
    public List<GoldBoxModle> GoldBoxList = new List<GoldBoxModle>();
}
