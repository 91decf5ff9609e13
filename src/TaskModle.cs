/*
 * Plain data record of five integer fields describing one task entry.
 */
using UnityEngine;

public class TaskModle
{
    public int type; //任务类型

    public int parm1;

    public int pattern;

    public int reward_type;

    public int parm2;
}
