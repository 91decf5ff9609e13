/*
 * Root object that LitJson fills with the stage entries of a level file.
 */
using System.Collections.Generic;

public class LevelData
{
	public List<LevelModle> bumpgostagelist = new List<LevelModle>();
}
