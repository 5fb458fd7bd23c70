/// <summary>
/// Spins its object about its own y axis by speed degrees on each rendered frame.
/// </summary>
[System.Serializable]
public class SunRotation : UnityEngine.MonoBehaviour
{
	public float speed = 0f;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		this.transform.Rotate(0, this.speed, 0);
	}
}
