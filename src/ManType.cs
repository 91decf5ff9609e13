/// <summary>
/// 人物技能 (CharacterList.skillId). Each value is that character's SkillType: 1 BulletLargen,
/// 2 ScatBullet, 3 RapidFire, 4 ScatteringFire, 5 flashBeforeOne, 6 Sprint, 7 Psyesis,
/// 8 Annihilate, 9 SiBaDa.
/// </summary>
public enum ManType
{
    dragon = 1,
    tiger,
    missy,
    qiyan,
    bb,
    llfei,
    orange,
    Christine,
    kokon,
}
