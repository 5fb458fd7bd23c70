/// <summary>
/// Steers a Rigidbody from keyboard axes during physics steps, returns to the menu scene on Escape,
/// and shows its velocity on screen, warning when it is farther than maxDistance from shuttle.
/// </summary>
[System.Serializable]
public class fly : UnityEngine.MonoBehaviour
{
	public float speed = 0f;
	public UnityEngine.Transform earth = null;
	public UnityEngine.Transform shuttle = null;
	public float maxDistance = 0f;
	public float delta_ = 0f;
	
	public virtual void Start()
	{
	}
	
	public virtual void FixedUpdate()
	{
		// Adding to velocity rather than setting it makes speed build up on every physics step
		// while the axis is held.
		this.GetComponent<UnityEngine.Rigidbody>().velocity += (this.transform.forward * this.speed) * UnityEngine.Input.GetAxis("Vertical");
		this.GetComponent<UnityEngine.Rigidbody>().velocity += (this.transform.right * this.speed) * UnityEngine.Input.GetAxis("Horizontal");
		// Rolls about the local z axis; a full "Ver" axis value of 1 turns 10 degrees per physics
		// step.
		this.transform.Rotate(0, 0, UnityEngine.Input.GetAxis("Ver") * 10);
	}
	
	public virtual void Update()
	{
		if (UnityEngine.Input.GetKeyDown("escape"))
		{
			UnityEngine.Application.LoadLevel("menu");
		}
	}
	
	public virtual void OnGUI()
	{
		UnityEngine.Vector3 dis = this.transform.position - this.shuttle.position;
		// delta_ keeps the latest distance to shuttle, which must be assigned before OnGUI runs.
		this.delta_ = dis.magnitude;
		UnityEngine.GUI.Label(new UnityEngine.Rect(300, 200, 1000, 100), "Velocity: " + this.GetComponent<UnityEngine.Rigidbody>().velocity);
		// The same text is drawn 300 pixels right of screen centre, at x 1260 on a 1920-pixel-wide
		// screen.
		UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + 300, 200, 1000, 100), "Velocity: " + this.GetComponent<UnityEngine.Rigidbody>().velocity);
		if (dis.magnitude > this.maxDistance)
		{
			UnityEngine.GUI.Label(new UnityEngine.Rect(300, 230, 1000, 25), "Warning: Get back in range of your ship!");
			UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + 300, 230, 1000, 25), "Warning: Get back in range of your ship!");
		}
	}
}
