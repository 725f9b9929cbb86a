/*
 * Finds four resource labels, each with its own add button nested beneath it, and five tip labels.
 * It gathers the tip labels into tipList and routes all four buttons to one click handler. That
 * handler plays the click sound and then compares the sender with each button.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldWarUpPanel : BaseMonoBehaviour 
{
    private UILabel resourceTxt1;
    private UILabel resourceTxt2;
    private UILabel resourceTxt3;
    private UILabel resourceTxt4;
    private GameObject addBtn1;
    private GameObject addBtn2;
    private GameObject addBtn3;
    private GameObject addBtn4;

    private UILabel tipTxt1;
    private UILabel tipTxt2;
    private UILabel tipTxt3;
    private UILabel tipTxt4;
    private UILabel tipTxt5;

    private List<UILabel> tipList;

    public void Awake()
    {
        resourceTxt1 = transform.FindChild("resourceTxtList/resourceTxt1").GetComponent<UILabel>();
        resourceTxt2 = transform.FindChild("resourceTxtList/resourceTxt2").GetComponent<UILabel>();
        resourceTxt3 = transform.FindChild("resourceTxtList/resourceTxt3").GetComponent<UILabel>();
        resourceTxt4 = transform.FindChild("resourceTxtList/resourceTxt4").GetComponent<UILabel>();

        // Each add button is a child of its resource label, so renaming or moving a label in the
        // prefab changes its button's path too.
        addBtn1 = transform.FindChild("resourceTxtList/resourceTxt1/addBtn1").gameObject;
        addBtn2 = transform.FindChild("resourceTxtList/resourceTxt2/addBtn2").gameObject;
        addBtn3 = transform.FindChild("resourceTxtList/resourceTxt3/addBtn3").gameObject;
        addBtn4 = transform.FindChild("resourceTxtList/resourceTxt4/addBtn4").gameObject;

        tipTxt1 = transform.FindChild("tipTxtList/tipTxt1").GetComponent<UILabel>();
        tipTxt2 = transform.FindChild("tipTxtList/tipTxt2").GetComponent<UILabel>();
        tipTxt3 = transform.FindChild("tipTxtList/tipTxt3").GetComponent<UILabel>();
        tipTxt4 = transform.FindChild("tipTxtList/tipTxt4").GetComponent<UILabel>();
        tipTxt5 = transform.FindChild("tipTxtList/tipTxt5").GetComponent<UILabel>();
        
        // tipList keeps prefab order: index 0 is tipTxt1 and index 4 is tipTxt5.
        tipList = new List<UILabel>()
        {
            tipTxt1,
            tipTxt2,
            tipTxt3,
            tipTxt4,
            tipTxt5
        };

        UIEventListener.Get(addBtn1).onClick = onClick;
        UIEventListener.Get(addBtn2).onClick = onClick;
        UIEventListener.Get(addBtn3).onClick = onClick;
        UIEventListener.Get(addBtn4).onClick = onClick;
    }

    // add button click
    public void onClick(GameObject go)
    {
        // The sound plays for every registered button before any comparison.
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        // These are separate ifs rather than else-if, but a sender matches at most one of them
        // because the buttons are distinct objects.
        if (go == addBtn1)
        {
          
        }

        if (go == addBtn2)
        {

        }

        if (go == addBtn3)
        {

        }

        if (go == addBtn4)
        {

        }
    }

    public void show()
    {
        
    }
}
