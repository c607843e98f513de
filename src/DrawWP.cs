/*
 * Draws a red 0.75-unit cube gizmo in the editor at each child transform under this object. When
 * rename is set, it also names each child by its array index.
 */
using UnityEngine;

public class DrawWP : MonoBehaviour
{
	public bool enableDraw = true;
	public bool rename;

	private Transform[] wps;

	private Vector3 box = new Vector3(0.75f, 0.75f, 0.75f);

	void OnDrawGizmos()
	{
		if (!enableDraw)
		{
			return;
		}
		Gizmos.color = Color.red;

		wps = this.gameObject.GetComponentsInChildren<Transform>();

		for (int i = 0; i < wps.Length; i++)
		{
			if (wps[i].transform != this.transform)
			{
				Gizmos.DrawCube(wps[i].position, box);

				if (rename == true)
				{
					// The array also holds this object's own transform, which is skipped above, so
					// the numbers are not guaranteed to start at 000.
					wps[i].gameObject.name = "botWayPoint_" + i.ToString("000");
				}
			}
		}
	}


}
