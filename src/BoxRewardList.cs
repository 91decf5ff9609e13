/*
 * Row shape for a box reward entry: id, type, parameter and weight.
 */
#pragma warning disable 1591

public struct BoxRewardList
{
    public int id;
    public int type;
    public int parm;
    public int weight;
}

#pragma warning restore 1591
