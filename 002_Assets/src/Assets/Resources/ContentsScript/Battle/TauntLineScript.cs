/*
 * Draws a line object stretched between two units. B stores the units and their transforms found
 * by path, caches the material and its starting texture scale, and places the line; Update
 * repositions the line each frame or destroys it.
 */
using UnityEngine;

public sealed partial class TauntLineScript : MonoBehaviour
{
	private Transform source, target;
	private Vector2 srcMatScale;
	private Material mat;

	public void B (A.SM src, A.SM tgt, string found)
	{
		this.aip = src;
		this.aiq = tgt;
		this.source = src.I().C(found);
		this.target = tgt.I().C(found);

		Renderer r = GetComponentInChildren<Renderer>();
		if(r != null) mat = r.material;
		
		if(mat != null) {
			// 시작시점에서 원본 스케일 기억
			srcMatScale = mat.mainTextureScale;
		}
		
		UpdateLinePosition();
	}

	void UpdateLinePosition()
	{
		Vector3 srcPos = source.position;
		Vector3 tgtPos = target.position;
		Vector2 centerPos = Vector2.Lerp(srcPos, tgtPos, 0.5f);
		
		Vector2 diff = srcPos - tgtPos;
		float distance = diff.magnitude;
		// Vector2.Angle is unsigned, so the z sign of the cross product sets the turn direction.
		// For example, units at (0,0) and (3,4) give diff (-3,-4), length 5, and 126.87 degrees
		// about -z.
		float rotation = Vector2.Angle(diff, Vector3.right);
		Vector3 cross = Vector3.Cross(Vector3.right, diff).normalized;
		
		Vector3 localScale = transform.localScale;
		
		transform.position = new Vector3(centerPos.x, centerPos.y, transform.position.z);
		transform.localScale = new Vector3(distance, localScale.y, localScale.z);
		transform.localRotation = Quaternion.AngleAxis(rotation, cross);
		
		// Scaling the texture's x by the length keeps the pattern's tile size as the line grows.
		if (mat != null)
			mat.mainTextureScale = new Vector2(srcMatScale.x * distance, srcMatScale.y);
	}
	void Update()
	{
		if(aip == null || aiq == null) return;

		if(!aip.C() || aip.R() || !aiq.C() || aiq.R())
		{
			Destroy(gameObject);
			return;
		}

		UpdateLinePosition();
	}
}
