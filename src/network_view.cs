/*
 * Empty component with no behaviour beyond its default constructor and empty Main.
 */
using System;
using UnityEngine;
[Serializable]
public class network_view : MonoBehaviour
{
	public network_view()
	{
	}
	public virtual void Main()
	{
	}
}
