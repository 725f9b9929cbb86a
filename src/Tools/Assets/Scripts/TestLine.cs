/*
 * Draws a textured line between two objects on an NGUI layer using Vectrosity. Start points
 * Vectrosity at the camera that renders this object's layer and sets up a world-space canvas
 * scaled like the UIRoot. It then creates a self-redrawing line. Each frame the texture offset
 * scrolls, and when the endpoints move the line's points are replaced with their world positions.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public class TestLine : MonoBehaviour
{
	
	public List<Vector3> points;
	
	public GameObject sourceGO;
	public GameObject targetGO;
	public Camera unityCamera;
	public Texture2D lineTexture;
	
	Vector3 sourcePosition;
	Vector3 targetPosition;
	
	VectorLine myLine;
	
	Vector3[] curvePoints = new Vector3[4];
	
	public Color lineColor = Color.red;
	private Color _setColor = Color.white;

	void Start ()
	{
		///////////需要加载层级
		Camera cam=NGUITools.FindCameraForLayer(gameObject.layer);
		VectorLine.SetCamera3D(cam); 
		VectorLine.canvas.renderMode = RenderMode.WorldSpace;
		VectorLine.canvas.transform.position = Vector3.zero;
		// Matches the line canvas scale to the UIRoot's x scale so widths line up with the UI.
		VectorLine.canvas.scaleFactor = NGUITools.FindInParents<UIRoot>(gameObject).gameObject.transform.localScale.x;

		if (sourceGO == null | targetGO == null) {
			Debug.LogError ("Set your source and target GOs.");
			return;
		}
		points = new List<Vector3> ();
		points.Add (Vector3.zero);
		points.Add (Vector3.one);

		// Width 15 with a continuous type; Draw3DAuto then redraws the line each frame without
		// further calls.
		myLine = new VectorLine ("Selection", new List<Vector3> (10), lineTexture, 15f, LineType.Continuous);
		myLine.textureScale = 1f;
		myLine.layer = 10;
		myLine.alignOddWidthToPixels = false;//修改反锯齿
		myLine.Draw3DAuto ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (sourceGO == null | targetGO == null) {
			return;
		}

		// C# % keeps the sign of the left side, so the offset stays in (-1, 0]; at Time.time 1.3
		// it is -2.6 % 1 = -0.6.
		myLine.textureOffset = -Time.time * 2 % 1;
		if (sourceGO.transform.localPosition != sourcePosition | targetGO.transform.localPosition != targetPosition) {
			sourcePosition = sourceGO.transform.position;//转换到世界坐标
			targetPosition = targetGO.transform.position;

			Vector3 start = new Vector3 (sourcePosition.x, sourcePosition.y, sourcePosition.z);
			Vector3 end = new Vector3 (targetPosition.x, targetPosition.y, targetPosition.z);

			points = new List<Vector3> ();
			points.Add (start);
			points.Add (end);

			// Assigning a new two-point list gives the line one segment from source to target.
			myLine.points3 = points;
		}
	}
	

}
