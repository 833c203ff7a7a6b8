/*
 * Stand-in for the ProBuilder2 editor package: a mesh object with vertex colours and shared-index
 * groups (the vertices that stand on one position), and a cube generator. Nothing is rendered.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class pb_IntArray {
	public int[] array;
}

public class pb_Object : MonoBehaviour {
	public Vector3[] vertices;
	public pb_IntArray[] sharedIndices;
	Color[] vertexColors;

	/// <summary>
	/// A copy of the colour of each vertex
	/// </summary>
	public Color[] colors { get { return (Color[])this.vertexColors.Clone(); } }

	public void SetColors(Color[] colors) { this.vertexColors = (Color[])colors.Clone(); }

	public void Refresh(ProBuilder2.Common.RefreshMask mask) { }
}

namespace ProBuilder2.Common {
	public enum RefreshMask {
	}

	public static class pb_ShapeGenerator {
		/// <summary>
		/// A new object holding a cube of that size centred on it: 4 vertices a face, white, and one
		/// shared-index group per corner
		/// </summary>
		public static pb_Object CubeGenerator(Vector3 size) {
			var vertices = new List<Vector3>();
			var corners = new List<int>[8];
			for (int corner = 0; corner < 8; corner++) {
				corners[corner] = new List<int>();
			}
			for (int axis = 0; axis < 3; axis++) {
				for (int side = 0; side < 2; side++) {
					for (int corner = 0; corner < 8; corner++) {
						if ((corner >> axis & 1) == side) {
							corners[corner].Add(vertices.Count);
							vertices.Add(Vector3.Scale(size * 0.5f, new Vector3((corner & 1) * 2 - 1, (corner >> 1 & 1) * 2 - 1, (corner >> 2 & 1) * 2 - 1)));
						}
					}
				}
			}
			pb_Object pb = new GameObject("Cube").AddComponent<pb_Object>();
			pb.vertices = vertices.ToArray();
			pb.sharedIndices = new pb_IntArray[8];
			for (int corner = 0; corner < 8; corner++) {
				pb.sharedIndices[corner] = new pb_IntArray { array = corners[corner].ToArray() };
			}
			pb.SetColors(Enumerable.Repeat(new Color(1, 1, 1), vertices.Count).ToArray());
			return pb;
		}
	}
}
