/*
 * Holds an ordered list of TaskModle entries, created empty rather than null.
 */
using System.Collections.Generic;

public class TaskData
{
    //任务序列
    public List<TaskModle> AchievementList = new List<TaskModle>();
}
