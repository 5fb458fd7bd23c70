[System.Serializable]
public class teleport : UnityEngine.MonoBehaviour
{
	// Character radius is how far away you want your character model to be from the wall.
	public int charRadius = 1;
	
	// Desired Distance is how far you want your char to travel.
	public float desiredDist = 6f;
	
	public teleport()
	{
		charRadius = 1;
		desiredDist = 6f;
	}
	
	public virtual void Update()
	{
		if (UnityEngine.Input.GetButton("Fire1"))
		{
			this.TeleportForward();
		}
	}
	
	public virtual void TeleportForward()
	{
		UnityEngine.RaycastHit hit;
		// Casts charRadius past the target so a wall just beyond it still stops the move.
		if (UnityEngine.Physics.Raycast(this.transform.position, this.transform.forward, out hit, this.desiredDist + this.charRadius))
		{
			UnityEngine.Vector3 back = (this.transform.position - hit.point).normalized;
			// Backs off charRadius toward the start; a wall 4 ahead with radius 1 lands 3 ahead.
			this.transform.position = hit.point + (back * this.charRadius);
		}
		else
		{
			this.transform.position = this.transform.position + (this.transform.forward * this.desiredDist);
		}
	}
}
