// Stand-in for Vectrosity (line drawing): a plain stand-in with no pixels. A line keeps its points and
// material, and whether it is drawn.
using UnityEngine;

public enum LineType
{
	Continuous
}

public class VectorLine
{
	public Vector3[] points3;
	public Material material;
	// Drawn every frame from DrawLine3DAuto on, until DestroyLine.
	public bool drawn;

	public VectorLine(string lineName, Vector3[] linePoints, Material lineMaterial, float width, LineType lineType)
	{
		points3 = linePoints;
		material = lineMaterial;
	}
}

public static class Vector
{
	public static void DrawLine3DAuto(VectorLine line)
	{
		line.drawn = true;
	}

	public static void DestroyLine(ref VectorLine line)
	{
		if (line != null)
			line.drawn = false;
		line = null;
	}
}
