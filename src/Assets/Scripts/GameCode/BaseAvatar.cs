/*
 * Draws a character sprite using NGUI frame animations and DOTween moves. The State setter is the
 * only place that restarts the frame animation. changeState skips the restart while the same
 * action is still playing. An attack runs once, after which onFramesFinished switches back to
 * stand and fires the stored callback. The movement helpers tween either the whole object or only
 * the sprite, killing earlier tweens first. When isEmotion is set, Update shows random emotions on
 * a timer.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 人物形象: 按模型名换图集, 播放站立/行走/攻击的帧动画, 朝左右, 跳, 头上冒表情
/// </summary>
public class BaseAvatar : BaseMonoBehaviour {
    /// <summary>
    /// 朝向 (大地图上部队往左走为 UP, 往右走为 DOWN)
    /// </summary>
    public enum Direct {
        Left,
        Right,
        UP,
        DOWN,
        left = Left,
        right = Right
    }

    /// <summary>
    /// 表情, 即表情图的名字
    /// </summary>
    public enum Face {
        Angry,
        Chaos,
        Exclamationmark,
        Questionmark,
        Love,
        Sweat,
        dian
    }

    /// <summary>
    /// 动作, 即帧动画图的前缀
    /// </summary>
    public enum Action {
        stand,
        walk,
        attack
    }

    /// <summary>
    /// 人物图 (图朝左, 朝右时水平翻转)
    /// </summary>
    public UISprite model;

    /// <summary>
    /// 脚下的影子
    /// </summary>
    public UISprite shadow;

    /// <summary>
    /// 头上的表情 (帧动画, 前缀为表情名)
    /// </summary>
    public UISpriteAnimation face;

    /// <summary>
    /// 显示的英雄
    /// </summary>
    public HeroInfo heroInfo;

    /// <summary>
    /// 由使用者驱动的运动参数
    /// </summary>
    public float speed;
    public float vx;
    public float vy;
    public float bounce;

    /// <summary>
    /// 跳的高度与上升、下落用时
    /// </summary>
    public float jumpHeight = 30f;
    public float jumpUpTime = 0.2f;
    public float jumpDownTime = 0.15f;

    /// <summary>
    /// 是否正在跳
    /// </summary>
    public bool jumping;

    /// <summary>
    /// 是否不时随机冒表情
    /// </summary>
    public bool isEmotion;

    /// <summary>
    /// Holds the last direction set through changeDirect. It starts as Left, which matches the
    /// sprite when it is not flipped.
    /// </summary>
    protected Direct cDirect = Direct.Left;
    private Action state = Action.stand;
    private bool playing;
    /// <summary>
    /// Stays zero until the first Update with isEmotion on. That call only schedules the timer, so
    /// no emotion appears on the first frame.
    /// </summary>
    private float nextEmotionTime;
    /// <summary>
    /// Holds the callback for the current attack. Every State assignment clears it, so starting a
    /// new action drops it.
    /// </summary>
    private System.Action attackDone;

    /// <summary>
    /// 当前朝向
    /// </summary>
    public Direct nowDirect {
        get { return cDirect; }
    }

    /// <summary>
    /// 转向
    /// </summary>
    public Direct changeDirect {
        set {
            cDirect = value;
            bool right = value == Direct.Right || value == Direct.DOWN;
            Vector3 scale = model.transform.localScale;
            // Keeps the scale's size and only sets its sign. Right and DOWN give -1, which flips
            // the left-facing sprite; for example, a scale of 2 becomes -2.
            scale.x = Mathf.Abs(scale.x) * (right ? -1 : 1);
            model.transform.localScale = scale;
        }
    }

    /// <summary>
    /// 当前动作; 设置时从头播放它的帧动画 (攻击播一次后站立)
    /// </summary>
    public Action State {
        get { return state; }
        set {
            state = value;
            playing = true;
            // The frames getter adds a UISpriteAnimation to the model on first use if it has none.
            UISpriteAnimation anim = frames;
            anim.namePrefix = value.ToString();
            anim.loop = value != Action.attack;
            // Cleared before the frames restart so an earlier attack's callback cannot fire.
            // showAttack sets its callback after this setter has run.
            attackDone = null;
            EventDelegate.Set(anim.onFinished, onFramesFinished);
            anim.ResetToBeginning();
            anim.Play();
        }
    }

    /// <summary>
    /// 换动作; 正在做这个动作时不打断
    /// </summary>
    public Action changeState {
        set {
            // Skips only when the same action is still running. A non-looping attack that has
            // finished is started again.
            if (playing && state == value && frames.isPlaying) {
                return;
            }
            State = value;
        }
    }

    private UISpriteAnimation frames {
        get {
            UISpriteAnimation anim = model.GetComponent<UISpriteAnimation>();
            return anim != null ? anim : model.gameObject.AddComponent<UISpriteAnimation>();
        }
    }

    /// <summary>
    /// 显示模型 mod (图集 mod + "Avatar"), 接着做当前动作
    /// </summary>
    public void show(string mod) {
        model.atlas = Res.getAvatar(mod + "Avatar");
        // Reassigning the current state restarts the frames with the new atlas.
        State = state;
    }

    /// <summary>
    /// 人物图从 from 跳起, 落在 to (相对位置)
    /// </summary>
    public void showJump(Vector2 from = default(Vector2), Vector2 to = default(Vector2), System.Action callback = null) {
        Transform t = model.transform;
        t.DOKill();
        t.localPosition = from;
        jumping = true;
        // The peak sits halfway between the two points horizontally and jumpHeight above the
        // higher one. For example, from (0,0) to (40,10) with height 30 gives (20,40).
        Vector3 top = new Vector3((from.x + to.x) / 2, Mathf.Max(from.y, to.y) + jumpHeight);
        t.DOLocalMove(top, jumpUpTime).OnComplete(() => {
            t.DOLocalMove(to, jumpDownTime).OnComplete(() => {
                jumping = false;
                if (callback != null) {
                    callback();
                }
            });
        });
    }

    /// <summary>
    /// 跳到 jumpTo (在父节点中的位置)
    /// </summary>
    public void showJumpTo(Vector3 jumpTo, System.Action callback = null) {
        transform.DOKill();
        // The outer object slides to the target over the whole jump time while the sprite jumps in
        // place, so together they trace an arc.
        transform.DOLocalMove(jumpTo, jumpUpTime + jumpDownTime);
        showJump(Vector2.zero, Vector2.zero, callback);
    }

    /// <summary>
    /// 走到 to (在父节点中的位置), 用时 time 秒, 到了站立
    /// </summary>
    public void showMoveTo(Vector3 to, System.Action callback = null, float time = 0.5f) {
        // An equal x keeps the current facing, so purely vertical moves do not turn the character.
        if (to.x != transform.localPosition.x) {
            changeDirect = to.x > transform.localPosition.x ? Direct.Right : Direct.Left;
        }
        changeState = Action.walk;
        transform.DOKill();
        transform.DOLocalMove(to, time).OnComplete(() => {
            changeState = Action.stand;
            if (callback != null) {
                callback();
            }
        });
    }

    /// <summary>
    /// 播放一次攻击动作, 然后站立
    /// </summary>
    public void showAttack(System.Action callback = null) {
        State = Action.attack;
        attackDone = callback;
    }

    /// <summary>
    /// 攻击播完: 站立, 回调
    /// </summary>
    private void onFramesFinished() {
        if (state != Action.attack) {
            return;
        }
        // Copied first because setting State to stand clears attackDone.
        System.Action done = attackDone;
        State = Action.stand;
        if (done != null) {
            done();
        }
    }

    /// <summary>
    /// 人物图原地转 angle 度
    /// </summary>
    public void showRound(float angle) {
        Transform t = model.transform;
        t.localRotation = Quaternion.identity;
        // The duration is angle / 720, so 360 degrees takes 0.5 seconds. The rotation resets to
        // zero when the tween ends.
        t.DOLocalRotate(new Vector3(0, 0, angle), angle / 720f, RotateMode.FastBeyond360).OnComplete(() => {
            t.localRotation = Quaternion.identity;
        });
    }

    /// <summary>
    /// 播放一次特效 (如升级), 播完隐藏
    /// </summary>
    public void playEffect(UISpriteAnimation effect) {
        effect.gameObject.SetActive(true);
        effect.loop = false;
        effect.ResetToBeginning();
        effect.Play();
        EventDelegate.Set(effect.onFinished, () => {
            effect.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// 头上冒表情
    /// </summary>
    public void showEmotion(Face value) {
        // Cancels a hide scheduled by showRandomEmotion, so an emotion set here stays until
        // hideEmotion is called.
        CancelInvoke("hideEmotion");
        face.gameObject.SetActive(true);
        face.namePrefix = value.ToString();
        face.loop = true;
        face.ResetToBeginning();
        face.Play();
    }

    /// <summary>
    /// 冒一个随机表情, 一会儿后消失
    /// </summary>
    public void showRandomEmotion() {
        System.Array faces = System.Enum.GetValues(typeof(Face));
        // Random.Range with int bounds excludes the upper bound, so the index always falls within
        // the Face values.
        showEmotion((Face)faces.GetValue(Random.Range(0, faces.Length)));
        Invoke("hideEmotion", 2f);
    }

    public void hideEmotion() {
        CancelInvoke("hideEmotion");
        face.gameObject.SetActive(false);
    }

    void Update() {
        if (!isEmotion || Time.time < nextEmotionTime) {
            return;
        }
        if (nextEmotionTime > 0) {
            showRandomEmotion();
        }
        // Schedules the next emotion 5 to 10 seconds from now.
        nextEmotionTime = Time.time + Random.Range(5f, 10f);
    }
}
