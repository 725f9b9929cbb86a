/*
 * Each frame, also in edit mode, sets the renderer's material queue to the widget draw call's
 * queue plus an offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ControlParticle : MonoBehaviour {

	public UIWidget widget;
	public bool runOnlyOnce=false;
	public int rendererQOffset = 3000;
	
	void Update () {
		Renderer render = this.GetComponent<Renderer>();
		if(widget == null)
		{
			widget = this.GetComponent<UIWidget>();
		}
		if (widget!=null && widget.drawCall!=null &&render!=null)
		{
			int renderQ = widget.drawCall.renderQueue + rendererQOffset;
			if(renderQ > 0)
			{
				// The material is shared, so every renderer using it gets the new queue.
				render.sharedMaterial.renderQueue = renderQ;
			}
		}

		if (runOnlyOnce && Application.isPlaying)
		{
			this.enabled = false;
		}
	}

}
