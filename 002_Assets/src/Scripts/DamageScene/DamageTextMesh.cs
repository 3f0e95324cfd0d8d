/*
 * Builds a flat mesh that spells text with one unit-wide quad per character. Each glyph comes from
 * a texture split into equal vertical strips, in the order of letters. Make runs on Start and
 * again whenever Input replaces text. Characters missing from letters are dropped without leaving
 * a space.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class DamageTextMesh : MonoBehaviour
{
	public string text = "123";
	public string letters = "0123456789";
    public float gapBetweenChars;

	
	void Start()
	{
		Make();
	}


    public void Input(String inp)
    {
        text = inp;
        Make();
    }



	void Make()
	{
		// An empty letters would make the strip width 1/0, so the mesh is left as it is.
		if (letters.Length == 0)
			return;


        Queue<float> lt = new Queue<float>();
        foreach(char ch in text)
        {
            int pos = letters.IndexOf(ch);
            if (pos >= 0) lt.Enqueue(pos);
        }

        int count = lt.Count;
        // Total width is one unit per quad plus the gaps between quads; negating half of it
        // centres the row on x = 0. Two characters with gap 0.2 start at -1.1, with quads at
        // -1.1..-0.1 and 0.1..1.1.
        float startPos = count + gapBetweenChars * (count - 1);
        startPos *= -0.5f;

        Queue<int> queIndex = new Queue<int>();
		Queue<Vector3> queVertex = new Queue<Vector3>();
		Queue<Vector2> queUV = new Queue<Vector2>();
		float uvBlock = 1f / letters.Length;

		foreach(float f in lt)
		{
			int indexBase = queVertex.Count;
			
			// Mesh 만들기
			queVertex.Enqueue(new Vector3(startPos, -0.5f));
			queVertex.Enqueue(new Vector3(startPos, 0.5f));
			queVertex.Enqueue(new Vector3(startPos+1, 0.5f));
			queVertex.Enqueue(new Vector3(startPos+1, -0.5f));

			// With letters "0123456789" each strip is 0.1 wide, so '1' maps to u 0.1 to 0.2.
			float u = f * uvBlock;
			float u2 = u + uvBlock;

			queUV.Enqueue(new Vector2(u, 0f));
			queUV.Enqueue(new Vector2(u, 1f));
			queUV.Enqueue(new Vector2(u2, 1f));
			queUV.Enqueue(new Vector2(u2, 0f));

			// Triangles (0,1,3) and (1,2,3) over bottom-left, top-left, top-right and bottom-right
			// are clockwise seen from -z, which Unity draws as the front.
			queIndex.Enqueue(indexBase + 0);
			queIndex.Enqueue(indexBase + 1);
			queIndex.Enqueue(indexBase + 3);
			queIndex.Enqueue(indexBase + 1);
			queIndex.Enqueue(indexBase + 2);
			queIndex.Enqueue(indexBase + 3);

			startPos += 1 + gapBetweenChars;
		}
		

		MeshFilter mf = GetComponent<MeshFilter>();
		// Clearing first keeps the old triangle list from indexing past a new, shorter vertex
		// array.
		mf.mesh.Clear();
		mf.mesh.vertices = queVertex.ToArray();
		mf.mesh.uv = queUV.ToArray();
		mf.mesh.triangles = queIndex.ToArray();
		mf.mesh.RecalculateBounds();
		gameObject.isStatic = false;
	}
}
