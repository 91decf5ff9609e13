/*
 * Wraps a list of RandomLvABtestModle entries, created empty on construction.
 */
using System.Collections.Generic;

public class RandomLvABtestData  
{
    public List<RandomLvABtestModle> RandomLvABtestList = new List<RandomLvABtestModle>();
}
