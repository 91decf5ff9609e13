/*
 * Wraps a list of RandomLevelModle entries, created empty on construction.
 */
using System.Collections.Generic;

public class RandomLevelData 
{
    public List<RandomLevelModle> RandomLevelList = new List<RandomLevelModle>();
}
