/*
 * Holds the ordered entries that GoldBox walks with a saved cursor, using each ID minus one as a
 * drop slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class HypocrisyBoxData 
{
    public List<HypocrisyBoxModle> HypocrisyBoxList = new List<HypocrisyBoxModle>();
}
