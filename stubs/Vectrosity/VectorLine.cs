// Stand-in for Vectrosity, the line-drawing add-on: VectorLine keeps its points and color
// settings, and the canvas it would draw on; no line is drawn, as there is no renderer.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType { Continuous }

    public class VectorLine
    {
        private static Canvas lineCanvas;
        private static Camera camera3D;

        /// <summary>The canvas lines are drawn on, made on first use and kept across scenes.</summary>
        public static Canvas canvas
        {
            get
            {
                if (lineCanvas == null)
                {
                    var go = new GameObject("VectorCanvas");
                    Object.DontDestroyOnLoad(go);
                    lineCanvas = go.AddComponent<Canvas>();
                }
                return lineCanvas;
            }
        }

        public static void SetCamera3D(Camera camera) { camera3D = camera; }

        public VectorLine(string name, List<Vector3> points, Texture texture, float width, LineType lineType)
        {
            points3 = points;
        }

        public List<Vector3> points3 { get; set; }
        public Color color { get; set; } = Color.white;
        public float textureScale { get; set; }
        public float textureOffset { get; set; }
        public int layer { get; set; }
        public bool alignOddWidthToPixels { get; set; }

        /// <summary>Would redraw the line each frame from its 3D points; nothing is drawn.</summary>
        public void Draw3DAuto() { }
    }
}
