/// <summary>
/// 手机震动类型, passed to UtilsCtrl.Vibrate as an int.
/// </summary>
public enum PhoneVibrate
{
    PopMedium,
    OP_CLICKED,
}
