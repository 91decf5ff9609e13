/*
 * Pairs a SkillType with a float amount and carries no behavior.
 */
using UnityEngine;
using UnityEngine.Events;

public class DoubleType
{
    public SkillType type;
    public float num;
}
