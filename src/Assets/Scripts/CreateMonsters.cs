/*
 * Runs a decorative stream of avatars on this object. A self-rescheduling Invoke spawns one avatar
 * at random intervals, which walks left in addedMonsters. Once it passes x -320 it moves to
 * flyMonsters: its shadow is removed, it spins, and it bounces under gravity while drifting right
 * until it passes x 100 and is destroyed. Each knock-off raises deadCount, reports it to the
 * callback from show and replays the hit effects. show clears both lists and the name pool, so the
 * next spawn reloads names from the current adventure scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Debuger;
using UnityEngine;
using Object = UnityEngine.Object;

public class CreateMonsters : BaseMonoBehaviour
{
    public GameObject monster;

    /// <summary>
    /// Name pool for spawned avatars; refilled from the scene's show list whenever it is empty.
    /// </summary>
    private ArrayList monstersName;
    private ArrayList addedMonsters;
    private ArrayList flyMonsters;

    /// <summary>
    /// Added to vy every frame in the flight phase, pulling avatars down by 0.2 units per frame per
    /// frame.
    /// </summary>
    const float flyG = -0.2f;

    public UISpriteAnimation hitTail;
    public UISpriteAnimation hitLight;

    private Action<int> callback;
    /// <summary>
    /// Knock-offs since the last show, passed to the callback each time.
    /// </summary>
    int deadCount;

    private void Awake()
    {
        // Returning here leaves the lists null, so show does nothing because of its null check.
        if (monster == null)
        {
            Debug.LogError("monster is null! plz target the perfeb.");
            return;
        }

        monstersName = new ArrayList(new[]{"saberAvatar", });

        addedMonsters = new ArrayList();
        flyMonsters = new ArrayList();

        hitTail.gameObject.SetActive(false);
        hitLight.gameObject.SetActive(false);
    }

    public void Start()
    {
    }

    public void OnEnable()
    {
        // Cancelling first keeps re-enabling from starting a second spawn chain.
        CancelInvoke("CreateRandomMonsters");

        Invoke("CreateRandomMonsters", 1);
    }

    /// <summary>
    /// Resets only when Socket and the lists exist: destroys every avatar, empties the name pool,
    /// zeroes the counter and stores the new callback.
    /// </summary>
    public void show(Action<int> deadCallback)
    {
        if (this.Socket != null && this.flyMonsters != null)
        {
            foreach (GameObject go in this.flyMonsters)
            {
                Destroy(go);
            }
            this.flyMonsters.Clear();

            foreach (GameObject go in this.addedMonsters)
            {
                Destroy(go);
            }
            this.addedMonsters.Clear();

            this.monstersName.Clear();

            deadCount = 0;
            this.callback = deadCallback;
        }

    }

    public void OnDisable(){
        CancelInvoke();
    }

    void CreateRandomMonsters()
    {
        if (monstersName.Count == 0)
        {
            // Comma-separated names, e.g. "a,b" adds two entries.
            string[] showList = StringUtil.Split(Data.adventure.nowMain.scene_show, ",");
            foreach (string str in showList)
            {
                monstersName.Add(str);
            }
        }
 
        if (monster == null) return;
        if (UnityEngine.Random.Range(1, 100) > 0)
        {
            // Integer Random.Range excludes its maximum, so the index runs from 0 to Count-1.
            string name = monstersName[UnityEngine.Random.Range(0, monstersName.Count)] as string;
            GameObject newMonster = NGUITools.AddChild(gameObject, monster);

            

            if (newMonster != null)
            {
                BaseAvatar newMonsterAvatar = newMonster.GetComponentInChildren<BaseAvatar>() ;
                
                newMonsterAvatar.show(name);

                if (newMonsterAvatar )
                {
                    // vy falls in -14..-5 and vx in -7..-5; since the flight step subtracts vx
                    // from x, a negative vx moves the avatar right by 5 to 7 units per frame.
                    newMonsterAvatar.vy = -UnityEngine.Random.Range(5,15);
                    newMonsterAvatar.vx = -UnityEngine.Random.Range(5, 8);
                    newMonsterAvatar.speed = UnityEngine.Random.Range(1.5f, 2.5f);
                    newMonsterAvatar.bounce = -0.95f;
                    newMonsterAvatar.changeState = BaseAvatar.Action.walk;
                    newMonsterAvatar.changeDirect = BaseAvatar.Direct.Left;

                    addedMonsters.Add(newMonster);

                    UISprite mdl = newMonsterAvatar.model;
                    // Depth 29 sets this sprite's draw order among NGUI widgets.
                    mdl.depth = 29;
                }
            }
        }

        
        // Each run schedules the next in 0.2 to 2.4 seconds, until OnDisable cancels it.
        Invoke("CreateRandomMonsters", UnityEngine.Random.Range(0.2f, 2.4f));
    }

    public void Update()
    {
        GameObject removed = null;

        // The avatar to remove is recorded and handled after the loop, because removing from the
        // list inside foreach breaks the enumerator; only one leaves per frame, the rest the next
        // frame.
        foreach (GameObject obj in addedMonsters)
        {
            Vector2 p = obj.transform.localPosition;
            BaseAvatar info = obj.GetComponentInChildren<BaseAvatar>() ;
            // Lerp toward p.x - 350 with t = deltaTime / speed moves 350 * deltaTime / speed per
            // frame, e.g. speed 2 at 60 fps gives about 2.9 units.
            obj.transform.localPosition = new Vector2(Mathf.Lerp(p.x, p.x - 350, Time.deltaTime / info.speed), p.y);

            // Tests the position read before this frame's move.
            if (p.x < -320)
            {
                removed = obj;
            }
        }
        if (removed)
        {
            BaseAvatar info = removed.GetComponentInChildren<BaseAvatar>() ;

            //remove shadow
            Destroy(info.shadow.gameObject);

            addedMonsters.Remove(removed);
            flyMonsters.Add(removed);

            // A looping tween from 0 to -360 degrees, one turn every 0.2 to 0.4 seconds, keeps the
            // avatar spinning until it is destroyed.
            TweenRotation rot = TweenRotation.Begin(info.gameObject, UnityEngine.Random.Range(0.2f, 0.4f), Quaternion.identity);

            rot.style = UITweener.Style.Loop;
            rot.from = new Vector3(0, 0, 0);
            rot.to = new Vector3(0, 0, -360);

            deadCount++;

            if (callback != null) {
                callback(deadCount);
            }

            // Both hit effects restart from their first frame for each knock-off.
            hitTail.gameObject.SetActive(true);
            this.hitTail.ResetToBeginning();
            this.hitTail.Play();

            this.hitLight.gameObject.SetActive(true);
            this.hitLight.ResetToBeginning();
            this.hitLight.Play();
        }

        GameObject removeFlyNode = null;
        
        foreach (GameObject obj in flyMonsters)
        {
           
            BaseAvatar info = obj.GetComponentInChildren<BaseAvatar>() ;

            Vector2 p = obj.transform.localPosition;
            Vector2 np = p;
            info.vy += flyG;
            // The ceiling at 280 clamps y and multiplies vy by the bounce of -0.95, reversing it
            // and losing 5% of speed.
            if (p.y > 280)
            {
                p.y = 280;
                info.vy = info.vy * info.bounce;
            }
            else if (p.y <= 0)
            {
                // At the floor vy is reflected and raised to at least 2, so an avatar never
                // settles: vy -10 becomes 9.5, vy -1 becomes 0.95 and then 2.
                info.vy = info.vy * info.bounce;
                if (info.vy < 2) { 
                    info.vy = 2; 
                }
               
            }

            // Uses p.y after any clamp above, so the ceiling clamp applies this frame.
            np.y = p.y + info.vy;

            // As in the walk phase, the test uses the position before this frame's move and at
            // most one avatar leaves per frame.
            if (p.x > 100)
            {
                removeFlyNode = obj;
               
            }

            np.x = p.x - info.vx;

            obj.transform.localPosition = np;
        }

        if (removeFlyNode) {
           
            flyMonsters.Remove(removeFlyNode);

            // Avatars are destroyed only here or in show.
            Destroy(removeFlyNode);

            
        }
       
    }
}
