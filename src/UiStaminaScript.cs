/*
 * Each frame, a coroutine copies GameManager's stamina timer text and stamina count into the two
 * TextMesh fields, until this object is deactivated or destroyed.
 */
using UnityEngine;
using System.Collections;

public class UiStaminaScript : MonoBehaviour {
	// Use this for initialization
	public GameObject m_objStamina;
	public TextMesh m_tTextMin;
	public TextMesh m_tTextStamina;
	void Start () {
		StartCoroutine (ViewStaminaTime ());
	}
	
	IEnumerator ViewStaminaTime ()
	{
		while(true){
			
			SetStaminaTime ();
			yield return new WaitForEndOfFrame();
		
		}
	}
	
	void SetStaminaTime(){
		m_tTextMin.text = GameManager.instance.StaminaTime;
		
		SetStamina ();
	}
	
	void SetStamina(){
		m_tTextStamina.text = GameManager.instance.Stamina.ToString();
	}
}
