/*
 * Holds a scroll object reference and does nothing when it leaves view.
 */
using UnityEngine;
using System.Net.Json;

public class WeaponNameScript : MonoBehaviour
{
	public GameObject m_objScroll;
	
	void OnBecameInvisible() 
	{
	}
}
