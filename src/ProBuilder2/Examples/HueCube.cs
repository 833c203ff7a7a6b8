/*
 * Generates a ProBuilder cube and gives each group of shared vertex indices its own fully
 * saturated hue, spaced evenly around the colour wheel, using a local HSV to RGB conversion.
 */
using UnityEngine;

namespace ProBuilder2.Examples
{
	public class HueCube : MonoBehaviour
    {
        pb_Object pb;

        void Start()
		{
			pb = ProBuilder2.Common.pb_ShapeGenerator.CubeGenerator(Vector3.one);
			
			int len = pb.sharedIndices.Length;
			Color[] hue = new Color[len];
			
			// Group i gets hue i / len × 360, so hues never reach 360 and the first group is red.
			for(int i = 0; i < len; i++)
				hue[i] = HSVtoRGB( (float)i/ (float)len * 360.0f, 1f, 1f );

			Color[] colors = pb.colors;

			for(int i = 0; i < pb.sharedIndices.Length; i++)
			{
				// Every index in a group gets the same colour, so vertices sharing a position show
				// one colour on all their faces.
				foreach(int index in pb.sharedIndices[i].array)
					colors[index] = hue[i];
			}
				
			pb.SetColors(colors);
			pb.Refresh((ProBuilder2.Common.RefreshMask)0xFF);
		}

		
		// take a hue angle (0-360), saturation percentage (0-1), and brightness (0-1) and create a Unity color
		/// <summary>
		/// Takes an h,s,v value and returns a unity compliant rgb color;
		/// </summary>
		/// <param name="h">Hue 0-360f.</param>
		/// <param name="s">Saturation 0-1f.</param>
		/// <param name="v">Value 0-1f.</param>
		private static Color HSVtoRGB(float h,float s,float v)
		{
			if ( s == 0 ) 
				return new Color(v,v,v);
				
			h /= 60f;
			
			float red, green, blue;
			// h / 60 picks one of six sectors and f is the position within it; e.g. h 90 gives
			// sector 1 and f 0.5, so with s and v of 1 the colour is (0.5, 1, 0).
			int i = Mathf.FloorToInt(h);
			float f = h - i;
			float p = v * (1 - s);
			float q = v * (1 - s * f);
			float t = v * (1 - s * (1 - f));
			
		 	switch( i )
		 	{
		        case 0: red = v; green = t; blue = p; break;
		        case 1: red = q; green = v; blue = p; break;
		        case 2: red = p; green = v; blue = t; break;
		        case 3: red = p; green = q; blue = v; break;
		        case 4: red = t; green = p; blue = v; break;
		        default:red = v; green = p; blue = q; break;
			}
			
		    return new Color(red,green,blue,1);
		}
    }
}				
