/*
 * Each frame, snaps this object's position onto cam, leaving its rotation untouched.
 */
using System;
using UnityEngine;
[Serializable]
public class Rotate : MonoBehaviour
{
	public Transform cam;
	public Rotate()
	{
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		base.transform.position = cam.position;
	}
	public virtual void Main()
	{
	}
}
