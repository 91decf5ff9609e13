/*
 * Plays entrance tweens with DOTween. A caller passes a direction, a show type, an axis choice and
 * a target Transform to Animation, which records the target's current rotation and the wanted
 * final local height, then picks one start-pose method. That method snaps the target to fixed
 * start values held in one of the nested structs, always with zero scale. It then hands the target
 * to ToOriginPoint, which tweens position, rotation and scale back in LateUpdate timing. The Shake
 * show type with no axis only grows the scale. Every call shares one instance and its fields, so a
 * new call overwrites what an earlier one recorded.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Plain class rather than a MonoBehaviour, so it needs no scene object of its own; DOTween drives
/// the tweens.
/// </summary>
public class PAnimationManager
{
    #region 单例
    /// <summary>
    /// Created on the first read of Share and reused for the rest of the run.
    /// </summary>
    private static PAnimationManager share; 
    public static PAnimationManager Share 
    { 
        get
        { 
            if (share == null)
            {
                share = new PAnimationManager();
               
            }
            return share;
        } 
    }


    /// <summary>
    /// Private, so Share is the only way to get an instance; the constructor therefore runs once,
    /// and DOTween.Init is called once through this class.
    /// </summary>
    private PAnimationManager ()
    {
        DOTween.Init();
    }

    #endregion

    private Vector3 originPos = new Vector3();
    /// <summary>
    /// World Euler angles captured by Animation. ToOriginPoint tweens the local rotation toward
    /// these values, which gives the same pose only when the parent adds no rotation.
    /// </summary>
    private Vector3 originRotate = new Vector3();
    private Vector3 originScale = new Vector3();
    /// <summary>
    /// Final local Y the target moves to; X and Z always end at 0. ResetOriginData does not clear
    /// it, so it keeps the last value passed to Animation.
    /// </summary>
    private float toLocalY = new float();

    // 向右 向左 向前 三种显示方式
    public enum Direction
    {
        /// <summary>
        /// Left and Right start poses sit at negative and positive local X, and Forward ones sit on
        /// X 0.
        /// </summary>
        Right,
        Left,
        Forward
    }

    // 移动 晃动
    public enum ShowType
    {
        /// <summary>
        /// Under Shake, an axis still picks a near start pose about 1 unit away that ToOriginPoint
        /// moves in from; Rotate.None picks ShakeAnimation, which only scales.
        /// </summary>
        Shake,
        /// <summary>
        /// Move uses far start poses at local Z 20, so the target flies in over 20 units.
        /// </summary>
        Move
    }

    // 三个轴
    public enum Rotate
    {
        X,
        Y,
        Z,
        /// <summary>
        /// None selects a zero start rotation for Move and the scale-only ShakeAnimation for Shake.
        /// </summary>
        None
    }

    /// <summary>
    /// The fields must be written before dispatch because ToOriginPoint reads originRotate and
    /// toLocalY. Example: Animation(Left, Move, None, t, 2) places t at local (-5, 0.5, 20) with
    /// zero rotation and scale. Over 1 s it then moves t to (0, 2, 0) and rotates it back to its
    /// recorded angles, while scale reaches 1 after 0.2 s.
    /// </summary>
    public void Animation(Direction direction, ShowType showType, Rotate rotate, Transform transform, float toLocalY)
    {
        originPos = transform.position;
        // Read before the start pose overwrites the rotation; in the other order the target would
        // rotate back to its start pose instead of its own angles.
        originRotate = transform.rotation.eulerAngles;
        originScale = transform.localScale;
        this.toLocalY = toLocalY;

        // The three blocks are independent ifs over distinct enum values, so exactly one method
        // runs for any defined combination; an undefined enum value runs none.
        if (direction == Direction.Forward)
        {
            if (showType == ShowType.Move)
            {
                if (rotate == Rotate.X) { ForwardXRotateMoveAnimation(transform); }
                if (rotate == Rotate.Y) { ForwardYRotateMoveAnimation(transform); }
                if (rotate == Rotate.Z) { ForwardZRotateMoveAnimation(transform); }
                if (rotate == Rotate.None) { ForwardMoveAnimation(transform); }
            }
            if (showType == ShowType.Shake)
            {
                if (rotate == Rotate.X) { ForwardXRotateAnimation(transform); }
                if (rotate == Rotate.Y) { ForwardYRotateAnimation(transform); }
                if (rotate == Rotate.Z) { ForwardZRotateAnimation(transform); }
                if (rotate == Rotate.None) { ShakeAnimation(transform); }
            }
        }
        
        if (direction == Direction.Right)
        {
            if (showType == ShowType.Move)
            {
                if (rotate == Rotate.X) { RightXRotateMoveAnimation(transform); }
                if (rotate == Rotate.Y) { RightYRotateMoveAnimation(transform); }
                if (rotate == Rotate.Z) { RightZRotateMoveAnimation(transform); }
                if (rotate == Rotate.None) { RightMoveAnimation(transform); }
            }
            if (showType == ShowType.Shake)
            {
                if (rotate == Rotate.X) { RightXRotateAnimation(transform); }
                if (rotate == Rotate.Y) { RightYRotateAnimation(transform); }
                if (rotate == Rotate.Z) { RightZRotateAnimation(transform); }
                if (rotate == Rotate.None) { ShakeAnimation(transform); }
            }
        }

        if (direction == Direction.Left)
        {
            if (showType == ShowType.Move)
            {
                if (rotate == Rotate.X) { LeftXRotateMoveAnimation(transform); }
                if (rotate == Rotate.Y) { LeftYRotateMoveAnimation(transform); }
                if (rotate == Rotate.Z) { LeftZRotateMoveAnimation(transform); }
                if (rotate == Rotate.None) { LeftMoveAnimation(transform); }
            }
            if (showType == ShowType.Shake)
            {
                if (rotate == Rotate.X) { LeftXRotateAnimation(transform); }
                if (rotate == Rotate.Y) { LeftYRotateAnimation(transform); }
                if (rotate == Rotate.Z) { LeftZRotateAnimation(transform); }
                if (rotate == Rotate.None) { ShakeAnimation(transform); }
            }
        }
    }

    /// <summary>
    /// Each nested struct only holds three static start values: local position, world Euler
    /// rotation and scale. Scale is zero in every one, so the target appears by growing to 1.
    /// </summary>
    private struct LeftMoveInitValue
    {
        public static Vector3 pos = new Vector3(-5, 0.5f, 20);
        public static Vector3 rotation = new Vector3(0, 0, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct LeftXRotateMoveInitValue
    {
        public static Vector3 pos = new Vector3(-5, 0.5f, 20);
        /// <summary>
        /// The X-axis Move poses on all three sides start tilted 45 degrees rather than 90.
        /// </summary>
        public static Vector3 rotation = new Vector3(45, 0, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct LeftYRotateMoveInitValue
    {
        public static Vector3 pos = new Vector3(-5, 0.5f, 20);
        public static Vector3 rotation = new Vector3(0, -90f, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct LeftZRotationMoveInitValue
    {
        public static Vector3 pos = new Vector3(-5, 0.5f, 20);
        public static Vector3 rotation = new Vector3(0, 0, -90);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// The Shake-with-axis poses sit 1 unit to the side at local Z 0, far closer than the Move
    /// poses at Z 20, so the move in from them is short.
    /// </summary>
    private struct LeftXRotateInitValue
    {
        public static Vector3 pos = new Vector3(-1, 0.5f, 0);
        /// <summary>
        /// Left X starts at -90 degrees, while the Right and Forward X poses use 45 and 90.
        /// </summary>
        public static Vector3 rotation = new Vector3(-90, 0, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct LeftYRotateInitValue
    {
        public static Vector3 pos = new Vector3(-1, 0.5f, 0);
        public static Vector3 rotation = new Vector3(0, -90f, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct LeftZRotateInitValue
    {
        public static Vector3 pos = new Vector3(-1, 0.5f, 0);
        public static Vector3 rotation = new Vector3(0, 0, -90);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }

    private struct RightMoveInitValue
    {
        public static Vector3 pos = new Vector3(5, 0.5f, 20);
        public static Vector3 rotation = new Vector3(0, 0, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct RightZRotationMoveInitValue
    {
        public static Vector3 pos = new Vector3(5, 0.5f, 20);
        public static Vector3 rotation = new Vector3(0, 0, 90);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct RightXRotateMoveInitValue
    {
        public static Vector3 pos = new Vector3(5, 0.5f, 20);
        public static Vector3 rotation = new Vector3(45, 0, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct RightYRotateMoveInitValue
    {
        public static Vector3 pos = new Vector3(5, 0.5f, 20);
        public static Vector3 rotation = new Vector3(0, 90f, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }

    private struct RightXRotateInitValue
    {
        public static Vector3 pos = new Vector3(1, 0.5f, 0);
        public static Vector3 rotation = new Vector3(45, 0, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct RightYRotateInitValue
    {
        public static Vector3 pos = new Vector3(1, 0.5f, 0);
        public static Vector3 rotation = new Vector3(0, 90f, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct RightZRotateInitValue
    {
        public static Vector3 pos = new Vector3(1, 0.5f, 0);
        public static Vector3 rotation = new Vector3(0, 0, 90);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }

    private struct ForwardMoveInitValue
    {
        public static Vector3 pos = new Vector3(0, 0.5f, 20);
        public static Vector3 rotation = new Vector3(0, 0, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct ForwardYRotateMoveInitValue
    {
        public static Vector3 pos = new Vector3(0, 0.5f, 20);
        public static Vector3 rotation = new Vector3(0, 90, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct ForwardXRotateMoveInitValue
    {
        public static Vector3 pos = new Vector3(0, 0.5f, 20);
        public static Vector3 rotation = new Vector3(45, 0, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }

    private struct ForwardXRotateInitValue
    {
        public static Vector3 pos = new Vector3(0, 0.5f, 1);
        public static Vector3 rotation = new Vector3(90, 0, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct ForwardYRotateInitValue
    {
        public static Vector3 pos = new Vector3(0, 0.5f, 1);
        public static Vector3 rotation = new Vector3(0, 90, 0);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    private struct ForwardZRotateInitValue
    {
        public static Vector3 pos = new Vector3(0, 0.5f, 1);
        public static Vector3 rotation = new Vector3(0, 0, 90);
        public static Vector3 scale = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// 向左移动
    /// </summary>
    /// <param name="target"></param>
    public void LeftMoveAnimation(Transform target)
    {
        // The start position is local while the start rotation is in world space, matching how
        // originRotate was captured.
        target.localPosition = LeftMoveInitValue.pos;
        target.rotation = Quaternion.Euler(LeftMoveInitValue.rotation);
        target.localScale = LeftMoveInitValue.scale;
        // The ease applies only to the rotation tween; the move and scale tweens keep DOTween's
        // default ease.
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 向左移动X轴45度并转出去
    /// </summary>
    /// <param name="target"></param>
    public void LeftXRotateMoveAnimation(Transform target)
    {
        target.localPosition = LeftXRotateMoveInitValue.pos;
        target.rotation = Quaternion.Euler(LeftXRotateMoveInitValue.rotation);
        target.localScale = LeftXRotateMoveInitValue.scale;
        // InQuart starts the turn slowly and speeds up near the end, so most of the 45 degree tilt
        // is removed late in the 1 s flight.
        ToOriginPoint(target, Ease.InQuart);
    }

    /// <summary>
    /// 向左移动Y轴90度并转出去
    /// </summary>
    /// <param name="target"></param>
    public void LeftYRotateMoveAnimation(Transform target)
    {
        target.localPosition = LeftYRotateMoveInitValue.pos;
        target.rotation = Quaternion.Euler(LeftYRotateMoveInitValue.rotation);
        target.localScale = LeftYRotateMoveInitValue.scale;
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 向左移动Z轴90度并转出去
    /// </summary>
    /// <param name="target"></param>
    public void LeftZRotateMoveAnimation(Transform target)
    {
        target.localPosition = LeftZRotationMoveInitValue.pos;
        target.rotation = Quaternion.Euler(LeftZRotationMoveInitValue.rotation);
        target.localScale = LeftZRotationMoveInitValue.scale;
        // Same pattern as the left X variant, but starting rolled -90 degrees about Z, also eased
        // with InQuart.
        ToOriginPoint(target, Ease.InQuart);
    }

    /// <summary>
    /// 绕X旋转90度到当前
    /// </summary>
    /// <param name="target"></param>
    public void LeftXRotateAnimation(Transform target)
    {
        target.localPosition = LeftXRotateInitValue.pos;
        target.rotation = Quaternion.Euler(LeftXRotateInitValue.rotation);
        target.localScale = LeftXRotateInitValue.scale;
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 绕Y旋转90度到当前
    /// </summary>
    /// <param name="target"></param>
    public void LeftYRotateAnimation(Transform target)
    {
        target.localPosition = LeftYRotateInitValue.pos;
        target.rotation = Quaternion.Euler(LeftYRotateInitValue.rotation);
        target.localScale = LeftYRotateInitValue.scale;
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 绕Z旋转90度到当前
    /// </summary>
    /// <param name="target"></param>
    public void LeftZRotateAnimation(Transform target)
    {
        target.localPosition = LeftZRotateInitValue.pos;
        target.rotation = Quaternion.Euler(LeftZRotateInitValue.rotation);
        target.localScale = LeftZRotateInitValue.scale;
        // Every Left method differs only in its start struct and ease. Adding a style means adding
        // a struct, a method like this one and a branch in Animation.
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 像右移动
    /// </summary>
    /// <param name="target"></param>
    public void RightMoveAnimation(Transform target)
    {
        target.localPosition = RightMoveInitValue.pos;
        target.rotation = Quaternion.Euler(RightMoveInitValue.rotation);
        target.localScale = RightMoveInitValue.scale;
        // Mirror of LeftMoveAnimation, with a start X of +5 instead of -5.
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 向右移动Z轴90度并转出去
    /// </summary>
    /// <param name="target"></param>
    public void RightZRotateMoveAnimation(Transform target)
    {
        target.localPosition = RightZRotationMoveInitValue.pos;
        target.rotation = Quaternion.Euler(RightZRotationMoveInitValue.rotation);
        target.localScale = RightZRotationMoveInitValue.scale;
        // Starts rolled +90 degrees about Z, the mirror of the left -90, with InQuart easing.
        ToOriginPoint(target, Ease.InQuart);
    }

    /// <summary>
    /// 向右移动X轴45度并转出去
    /// </summary>
    /// <param name="target"></param>
    public void RightXRotateMoveAnimation(Transform target)
    {
        target.localPosition = RightXRotateMoveInitValue.pos;
        target.rotation = Quaternion.Euler(RightXRotateMoveInitValue.rotation);
        target.localScale = RightXRotateMoveInitValue.scale;
        ToOriginPoint(target, Ease.InQuart);
    }

    /// <summary>
    /// 向右移动Y轴90度并转出去
    /// </summary>
    /// <param name="target"></param>
    public void RightYRotateMoveAnimation(Transform target)
    {
        target.localPosition = RightYRotateMoveInitValue.pos;
        target.rotation = Quaternion.Euler(RightYRotateMoveInitValue.rotation);
        target.localScale = RightYRotateMoveInitValue.scale;
        // Only the left and right X and Z Move variants use InQuart; every other method passes
        // Ease.Unset.
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 绕X轴右旋转
    /// </summary>
    /// <param name="target"></param>
    public void RightXRotateAnimation(Transform target)
    {
        target.localPosition = RightXRotateInitValue.pos;
        target.rotation = Quaternion.Euler(RightXRotateInitValue.rotation);
        target.localScale = RightXRotateInitValue.scale;
        // Right X starts tilted 45 degrees, where LeftXRotateAnimation starts at -90.
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 绕Y轴右旋转
    /// </summary>
    /// <param name="target"></param>
    public void RightYRotateAnimation(Transform target)
    {
        target.localPosition = RightYRotateInitValue.pos;
        target.rotation = Quaternion.Euler(RightYRotateInitValue.rotation);
        target.localScale = RightYRotateInitValue.scale;
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 绕Z轴右旋转
    /// </summary>
    /// <param name="target"></param>
    public void RightZRotateAnimation(Transform target)
    {
        target.localPosition = RightZRotateInitValue.pos;
        target.rotation = Quaternion.Euler(RightZRotateInitValue.rotation);
        target.localScale = RightZRotateInitValue.scale;
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 向前移动
    /// </summary>
    /// <param name="target"></param>
    public void ForwardXRotateMoveAnimation(Transform target)
    {
        // Starts straight ahead at local Z 20, tilted 45 degrees about X, with no sideways offset.
        target.localPosition = ForwardXRotateMoveInitValue.pos;
        target.rotation = Quaternion.Euler(ForwardXRotateMoveInitValue.rotation);
        target.localScale = ForwardXRotateMoveInitValue.scale;
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 向前移动Y轴90度并转出去
    /// </summary>
    /// <param name="target"></param>
    public void ForwardYRotateMoveAnimation(Transform target)
    {
        target.localPosition = ForwardYRotateMoveInitValue.pos;
        target.rotation = Quaternion.Euler(ForwardYRotateMoveInitValue.rotation);
        target.localScale = ForwardYRotateMoveInitValue.scale;
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 向前移动Y轴90度并转出去
    /// </summary>
    /// <param name="target"></param>
    public void ForwardZRotateMoveAnimation(Transform target)
    {
        target.localPosition = ForwardYRotateMoveInitValue.pos;
        target.rotation = Quaternion.Euler(ForwardYRotateMoveInitValue.rotation);
        target.localScale = ForwardYRotateMoveInitValue.scale;
        ToOriginPoint(target, Ease.Unset);
    }

    public void ForwardMoveAnimation(Transform target)
    {
        // Zero start rotation, so only position and scale visibly change unless the recorded
        // rotation was non-zero.
        target.localPosition = ForwardMoveInitValue.pos;
        target.rotation = Quaternion.Euler(ForwardMoveInitValue.rotation);
        target.localScale = ForwardMoveInitValue.scale;
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 绕X轴旋转
    /// </summary>
    /// <param name="target"></param>
    public void ForwardXRotateAnimation(Transform target)
    {
        // Forward poses sit 1 unit ahead on local Z rather than to one side.
        target.localPosition = ForwardXRotateInitValue.pos;
        target.rotation = Quaternion.Euler(ForwardXRotateInitValue.rotation);
        target.localScale = ForwardXRotateInitValue.scale;
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 绕Y轴旋转
    /// </summary>
    /// <param name="target"></param>
    public void ForwardYRotateAnimation(Transform target)
    {
        target.localPosition = ForwardYRotateInitValue.pos;
        target.rotation = Quaternion.Euler(ForwardYRotateInitValue.rotation);
        target.localScale = ForwardYRotateInitValue.scale;
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 绕Z轴旋转
    /// </summary>
    /// <param name="target"></param>
    public void ForwardZRotateAnimation(Transform target)
    {
        target.localPosition = ForwardZRotateInitValue.pos;
        target.rotation = Quaternion.Euler(ForwardZRotateInitValue.rotation);
        target.localScale = ForwardZRotateInitValue.scale;
        ToOriginPoint(target, Ease.Unset);
    }

    /// <summary>
    /// 晃动动画
    /// </summary>
    /// <param name="target"></param>
    public void ShakeAnimation(Transform target)
    {
        // Position and rotation are left as they are. Only scale animates, from 0 to 1 over 0.5 s,
        // so any scale the target had before is replaced by 1.
        target.localScale = new Vector3(0, 0, 0);
        target.transform.DOScale(Vector3.one, 0.5f).OnComplete(() =>
        {
            // Runs when the scale tween finishes, clearing the values Animation recorded.
            ResetOriginData();
        }).SetUpdate(UpdateType.Late);
    }
    

    /// <summary>
    /// Three tweens start together on the same target: position over 1 s, rotation over 1 s and
    /// scale over 0.2 s. All update in LateUpdate, so they apply after other scripts' Update
    /// changes. The method is public, so it can run without Animation; it then uses whatever
    /// originRotate and toLocalY were left, which is zero rotation after a reset and the last
    /// height.
    /// </summary>
    public void ToOriginPoint(Transform target, Ease scaleEase)
    {
        // The false argument keeps fractional positions. Only the move tween's completion clears
        // the recorded data; it and the rotation tween both last 1 s.
        target.DOLocalMove(new Vector3(0, toLocalY, 0), 1, false).OnComplete(() => {
            ResetOriginData();
        }).SetUpdate(UpdateType.Late);
        // originRotate is a Vector3 struct, so its value is copied into the tween here, and
        // ResetOriginData zeroing the field later cannot change the running rotation.
        // RotateMode.Fast turns the short way, so going from 0 to 350 degrees turns back 10
        // degrees.
        target.DOLocalRotate(originRotate, 1, RotateMode.Fast).SetEase(scaleEase).SetUpdate(UpdateType.Late);
        // Scale reaches 1 after 0.2 s, well before the 1 s move ends, so the target is full size
        // for most of the flight.
        target.DOScale(Vector3.one, 0.2f).SetUpdate(UpdateType.Late);
    }

    /// <summary>
    /// Zeros the captured values once an animation ends; the next Animation call records fresh ones
    /// before any tween reads them.
    /// </summary>
    private void ResetOriginData()
    {
        originPos = Vector3.zero;
        originScale = Vector3.zero;
        originRotate = Vector3.zero;
    }
}
