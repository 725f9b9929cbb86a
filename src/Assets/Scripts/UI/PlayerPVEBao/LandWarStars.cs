/*
 * Twinkles the star sprites in starList one at a time. Each cycle waits a random 0 to 3 seconds,
 * picks a random star, fades it in over half a second, fades it out over another half second,
 * hides it and then schedules the next cycle, so a chain lights only one star at a time. hideStar
 * clears isShow to end the chain and deactivates every star.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class LandWarStars : BaseMonoBehaviour
{
    public List<UISprite> starList;
    private bool isShow;

    void Awake()
    {
        hideStar();
    }

    public void showStar(int type = 1)
    {
        if (type == 0) 
        {
            // Type 0 drops the entry at index 5 for good, so the list needs at least six entries;
            // later picks and later hideStar calls no longer touch that star.
            starList.RemoveAt(5);
        }
        isShow = true;
        starPlay();
    }

    public void hideStar()
    {
        isShow = false;
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].gameObject.SetActive(false);
            DOTween.Kill(starList[i].gameObject);
        }
    }

    private void starPlay()
    {
        // hideStar clears this flag, which ends the chain the next time it tries to schedule a
        // cycle.
        if (isShow) 
        {
            ToolKit.delayCall(Random.Range(0f, 3f), ()=> 
            {
                UISprite sp = starList[Random.Range(0, starList.Count-1)];
                starLight(sp);
            });
        }
    }

    private void starLight(UISprite star)
    {
        if (star == null)
        {
            return;
        }
        star.gameObject.SetActive(true);
        DOTween.ToAlpha(() => star.color, x => star.color = x, 1f, 0.5f).OnComplete(()=> 
        {
            DOTween.ToAlpha(() => star.color, x => star.color = x, 0f, 0.5f).OnComplete(()=> 
            {
                // Unity's bool conversion is false once the sprite is destroyed, so the chain
                // stops there and no new cycle is scheduled.
                if (star)
                {
                    star.gameObject.SetActive(false);
                    starPlay();
                }
            });
        });
    }

    public void OnDestroy()
    {
        DOTween.Kill(gameObject);
    }
}
