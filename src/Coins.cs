using UnityEngine;

/// <summary>
/// Has no behaviour. Coins are collected by tag in CarControl2.
/// </summary>
[System.Serializable]
public class Coins : MonoBehaviour
{
	/// <summary>
	/// coins collection part
	/// </summary> // coin collection part is in the CarControl2.cs 
	public Coins(){}
	public virtual void Start(){
		
	}
	
	public virtual void Update(){
		
	}
}
