/// <summary>
/// Four boss attack stages, named in order from first to fourth.
/// </summary>
public enum BossAttackType
    {
        First_stage, Second_stage,Third_stage,Four_stage
    }
