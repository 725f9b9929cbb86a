/*
 * Builds two six-hero armies from hard-coded id-to-model tables, lays each out in a two-row
 * formation and runs an automatic turn-based fight when testBtn is clicked. Every created
 * SuperAvatar is stored in addedMonsters under its army id, and the random picker, the death check
 * and the target finder all read heroes back through that shared table. testAttack drives the
 * fight: a random living attacker moves in front of the nearest living enemy, strikes, jumps home,
 * and after a delay the other side takes its turn, until one side has no living hero.
 */
using UnityEngine;
using System.Collections;

public class FightPanel : BaseMonoBehaviour
{
    public GameObject heroPrefab;

    public GameObject testBtn;

    /// <summary>
    /// Army tables map a hero id to a model name; left ids run 1..6 and right ids 101..106, and
    /// getRandomHero depends on that contiguous numbering.
    /// </summary>
    private Hashtable leftArmy;
    private Hashtable rightArmy;
    /// <summary>
    /// Every created hero, keyed by the same id as its army table; Hashtable.Add throws on a
    /// duplicate key, so ids must stay unique across both armies.
    /// </summary>
    public Hashtable addedMonsters;

    /// <summary>
    /// Horizontal distance of the front row beyond the side origin; the back row uses a fixed 176
    /// instead.
    /// </summary>
    private const float gapX = 88f;
    /// <summary>
    /// Vertical spacing between heroes in a row; pos.y works out to gapY times the row slot offset.
    /// </summary>
    private const float gapY = 95f;

    public void Awake()
    {
        UIEventListener.Get(testBtn).onClick = onClick;
        // Must exist before listArmy runs, because creatHeros adds every hero into it.
        addedMonsters = new Hashtable();
        leftArmy = new Hashtable();
        leftArmy.Add(1, "shaqianmo");
        leftArmy.Add(2, "zhainan");
        leftArmy.Add(3, "dagongzai");
        leftArmy.Add(4, "pudadi");
        leftArmy.Add(5, "xiaochoubaji");
        leftArmy.Add(6, "alukaduo");
        listArmy(leftArmy, true);
        rightArmy = new Hashtable();
        rightArmy.Add(101, "shaqianmo");
        rightArmy.Add(102, "zhainan");
        rightArmy.Add(103, "dagongzai");
        rightArmy.Add(104, "pudadi");
        rightArmy.Add(105, "xiaochoubaji");
        rightArmy.Add(106, "alukaduo");
        listArmy(rightArmy, false);
    }

    public void OnEnable()
    {

    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == testBtn)
        {
            testAttack(true);
        }
    }

    private void testAttack(bool left)
    {
        // Both sides are checked first, which guarantees getRandomHero and getNearestEnemy below
        // find a living hero.
        if (checkAllDead(!left) || checkAllDead(left))
        {
            print("Game Over");
            return;
        }
        SuperAvatar hero = getRandomHero(left);
        SuperAvatar hitHero = getNearestEnemy(!left);

        hero.showMoveTo(getFontPos(hero, hitHero), () =>
        {
            // The integer Random.Range excludes its upper bound, so this yields 0 or 1 with even
            // odds: 1 gives a head attack for 50 damage, 0 a normal attack for 30.
            if (Random.Range(0, 2) > 0)
            {
                hero.showHeadAttack(() =>
                {
                    hitHero.UnderAttack("boow", false);
                    hitHero.showHP(-50);
                    hero.showJumpTo(hero.standInit, () =>
                    {
                        // After the attacker is back at its start spot, a 0.5 s pause passes
                        // before the opposite side attacks, so turns alternate.
                        MovieUtils.delayCall(this.gameObject, 0.5f, () =>
                        {
                            testAttack(!left);
                        });
                    });
                });
            }
            else
            {
                hero.showNormalAttack(() =>
                {
                    hitHero.UnderAttack("boow", false);
                    hitHero.showHP(-30);
                    hero.showJumpTo(hero.standInit, () =>
                    {
                        MovieUtils.delayCall(this.gameObject, 0.5f, () =>
                        {
                            testAttack(!left);
                        });
                    });
                });
            }

        });
    }

    /// <summary>
    /// Returns a spot 55 units in front of the target on the attacker's side: an attacker at x -200
    /// hitting a target at x 200 stops at x 145, while an attacker at 200 hitting one at -200 stops
    /// at -145.
    /// </summary>
    private Vector3 getFontPos(SuperAvatar fromHero, SuperAvatar toHero)
    {
        Vector3 pos;
        if (fromHero.standInit.x > toHero.standInit.x)
        {
            pos = new Vector3(toHero.standInit.x + 55, toHero.standInit.y);
        }
        else
        {
            pos = new Vector3(toHero.standInit.x - 55, toHero.standInit.y);
        }
        return pos;
    }

    #region other
    /// <summary>
    /// Places an army in up to two rows: four heroes or fewer all go in the front row; otherwise
    /// the back row gets all/2+1 and the front row the rest. Heroes are taken in the Hashtable's
    /// enumeration order, which is not tied to insertion order.
    /// </summary>
    private void listArmy(Hashtable heroArr, bool left)
    {
        int all = heroArr.Count;
        int count = 1;
        Vector2 from = left ? new Vector2(20, 0) : new Vector2(200, 0);
        bool has2 = all > 4;
        int line2 = 0;
        if (has2)
        {
            // For six heroes: line2 = 6/2+1 = 4 and line1 = 2, so two heroes stand in front and
            // four behind.
            line2 = all / 2 + 1;
        }

        int line1 = all - line2;
        int countLine1 = line1;
        int countLine2 = line2;

        int pos1 = 0;
        int pos2 = 0;

        foreach (DictionaryEntry entry in heroArr)
        {
            SuperAvatar hero = creatHeros((int)entry.Key, (string)entry.Value, left);
            if (hero)
            {
                Vector2 pos = new Vector2();
                if (line1 > 0)
                {
                    // Slots alternate below and above the row centre, and sub is the distance in
                    // gapY units. Even rows give 0.5, 0.5, 1.5, 1.5 (y -47.5, 47.5, -142.5,
                    // 142.5); odd rows give 0, 1, 1 (y 0, 95, -95).
                    bool single = pos1 % 2 > 0;

                    float sub;
                    if (countLine1 % 2 == 0)
                    {
                        sub = single ? pos1 / 2f : (pos1 + 1) / 2f;
                    }
                    else
                    {
                        sub = single ? (pos1 + 1) / 2f : pos1 / 2f;
                    }

                    if (left)
                    {
                        // The left army is mirrored to negative x, and each step away from the row
                        // centre pushes a hero 17.6 further out, staggering the row: with from.x
                        // 20 and sub 0.5 the front-row x is -20-88-55-8.8 = -171.8.
                        pos.x = -from.x - gapX - 55 - 17.6f * sub;
                    }
                    else
                    {
                        pos.x = from.x + gapX + 55 + 17.6f * sub;
                    }
                    
                    float num = countLine1 * gapY;
                    sub = single ? sub : -sub;
                    // Since num is countLine1*gapY, this reduces to gapY*sub.
                    pos.y = (num * sub) / countLine1;
                    line1--;
                    pos1++;
                }
                else if (line2 > 0)
                {
                    bool single = pos2 % 2 > 0;

                    float sub;
                    if (countLine2 % 2 == 0)
                    {
                        sub = single ? pos2 / 2f : (pos2 + 1) / 2f;
                    }
                    else
                    {
                        sub = single ? (pos2 + 1) / 2f : pos2 / 2f;
                    }

                    if (left)
                    {
                        // The back row sits 176 past the origin instead of gapX, behind the front
                        // row.
                        pos.x = -from.x - 176 - 55 - 17.6f * sub;
                    }
                    else
                    {
                        pos.x = from.x + 176 + 55 + 17.6f * sub;
                    }

                    float num = countLine2 * gapY;
                    sub = single ? sub : -sub;
                    pos.y = (num * sub) / countLine2;
                    line2--;
                    pos2++;
                }

                hero.initPosition(pos);
                UISprite temp = hero.model;
                // Lower sprites get a larger posMin, and count lowers the base value as more
                // heroes are placed, with the face one above the body and shadows and skill light
                // in their own bands. First hero at y -47.5: posMin 5-2 = 3, body depth 50-1+3 =
                // 52, face 53, shadow 39, skill light 59.
                int posMin = pos.y > 0 ? -5 : 5;
                posMin = (count == 1) ? posMin - 2 : posMin;
                temp.depth = 50 - count + posMin;
                temp = hero.face.gameObject.GetComponent<UISprite>();
                temp.depth = 50 - count + posMin + 1;
                temp = hero.shadow;
                temp.depth = 40 - count;

                temp = hero.skillLight.gameObject.GetComponent<UISprite>();
                temp.depth = 60 - count;
                count++;
            }
        }
    }

    /// <summary>
    /// Spawns the prefab under this panel, loads the named model, sets it standing and facing the
    /// other side, and registers it in addedMonsters; returns null when the clone lacks a
    /// SuperAvatar, and listArmy then skips that entry.
    /// </summary>
    private SuperAvatar creatHeros(int id, string monName, bool left)
    {
        GameObject go = NGUITools.AddChild(this.gameObject, heroPrefab);
        if (go != null)
        {
            SuperAvatar hero = go.GetComponent<SuperAvatar>();
            if (hero)
            {
                hero.name = "BattleAvatar" + id;
                hero.show(monName);
                hero.changeState = BaseAvatar.Action.stand;
                //测试用
                hero.changeDirect = left ? BaseAvatar.Direct.right : BaseAvatar.Direct.left;
                addedMonsters.Add(id, hero);
                hero.initHero();
                return hero;
            }
        }
        return null;
    }

    private SuperAvatar getRandomHero(bool left)
    {
        int num;
        if (left)
        {
            // Picks an id from 1..Count, or 101..100+Count for the right army, and retries on a
            // dead hero; it needs at least one living hero, which testAttack checks first.
            num = Random.Range(1, leftArmy.Count+1);
        }
        else
        {
            num = 100+Random.Range(1, rightArmy.Count+1);
        }
        SuperAvatar temp = (SuperAvatar)addedMonsters[num];
        if (temp.dead)
        {
            return getRandomHero(left);
        }
        return temp;
    }

    /// <summary>
    /// Counts dead heroes in the chosen army and reports true only when every one is dead.
    /// </summary>
    private bool checkAllDead(bool left)
    {
        if (left)
        {
            int count = 0;
            foreach (DictionaryEntry en in leftArmy)
            {
                int key = (int)en.Key;
                SuperAvatar hero = (SuperAvatar)addedMonsters[key];
                if (hero.dead)
                {
                    count++;
                }
            }
            if (count == leftArmy.Count)
            {
                return true;
            }
        }
        else
        {
            int count = 0;
            foreach (DictionaryEntry en in rightArmy)
            {
                int key = (int)en.Key;
                SuperAvatar hero = (SuperAvatar)addedMonsters[key];
                if (hero.dead)
                {
                    count++;
                }
            }
            if (count == rightArmy.Count)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取最近的
    /// </summary>
    /// <param name="left"></param>
    private SuperAvatar getNearestEnemy(bool left)
    {
        // Returns the living hero of the given army closest to the centre line, or null if all are
        // dead; testAttack passes the defending side here.
        SuperAvatar pHero = null;
        if (left)
        {
            foreach (DictionaryEntry entry in leftArmy)
            {
                int key = (int)entry.Key;
                SuperAvatar hero = (SuperAvatar)addedMonsters[key];
                if (hero.dead)
                {
                    continue;
                }
                if (pHero == null)
                {
                    pHero = hero;
                    continue;
                }
                else
                {
                    // The left army stands at negative x, so the largest x is the hero nearest the
                    // enemy.
                    if (hero.transform.localPosition.x > pHero.transform.localPosition.x)
                    {
                        pHero = hero;
                    }
                }
            }
        }
        else
        {
            foreach (DictionaryEntry entry in rightArmy)
            {
                int key = (int)entry.Key;
                SuperAvatar hero = (SuperAvatar)addedMonsters[key];
                if (hero.dead)
                {
                    continue;
                }
                if (pHero == null)
                {
                    pHero = hero;
                    continue;
                }
                else
                {
                    // The right army stands at positive x, so the smallest x is the hero nearest
                    // the enemy.
                    if (hero.transform.localPosition.x < pHero.transform.localPosition.x)
                    {
                        pHero = hero;
                    }
                }
            }
        }
        return pHero;
    }
    #endregion
}
