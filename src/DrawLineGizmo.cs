/*
 * Editor-only aid that draws red reference lines through the object while it is selected.
 */
using UnityEngine;

public class DrawLineGizmo : MonoBehaviour 
{
	public bool 	X_Axis;
	public bool 	Z_Axis			= true;
	public float 	Line_Distance 	= 100.0f;

	void OnDrawGizmosSelected() 
	{
		Gizmos.color = Color.red;

		// X_Axis draws a line along z at the object's x, and Z_Axis draws one along x. Each line
		// reaches Line_Distance to either side, so it is 200 units long by default.
		if(X_Axis)
		{
			Gizmos.DrawLine( new Vector3(transform.position.x, transform.position.y, transform.position.z - Line_Distance),
				new Vector3(transform.position.x, transform.position.y, transform.position.z + Line_Distance) );
		}
		if(Z_Axis)
		{
			Gizmos.DrawLine( new Vector3(transform.position.x - Line_Distance, transform.position.y, transform.position.z),
				new Vector3(transform.position.x + Line_Distance, transform.position.y, transform.position.z) );
		}
	}
}
