/// <summary>
/// Builds recharge entries by cloning a hidden template object under the grid, or under the scroll
/// object when no grid is set, and has each clone's RechargeScrollItem show its pay_info;
/// showUpdate refreshes every child already added.
/// </summary>
public class RechargeScrollView : DynamicScrollView
{
	public UnityEngine.GameObject itemObject;

	public RechargeScrollView()
	{
	}

	public void Start()
	{
		// The template stays hidden, and each clone is activated in addItem.
		this.itemObject.SetActive(false);
	}

	public void OnEnable()
	{
	}

	public UnityEngine.GameObject addItem(pay_info info)
	{
		UnityEngine.GameObject result;
		UnityEngine.GameObject gameObject = this.itemObject;
		if (this.grid)
		{
			result = NGUITools.AddChild(this.grid.gameObject, gameObject);
		}
		else
		{
			result = NGUITools.AddChild(this.scroll.gameObject, gameObject);
		}
		result.SetActive(true);
		RechargeScrollItem component = result.GetComponent<RechargeScrollItem>();
		component.show(info);
		return result;
	}

	public void showUpdate()
	{
		int num = this.Length();
		for (int i = 0; i < num; i++)
		{
			UnityEngine.GameObject child = base.getChild(i);
			RechargeScrollItem component = child.GetComponent<RechargeScrollItem>();
			component.update();
		}
	}
}
