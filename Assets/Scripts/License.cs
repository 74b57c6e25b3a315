/*
 * Logs an attribution and license notice once, when the object awakes.
 */
using UnityEngine;

public class License : MonoBehaviour 
{
	// Use this for initialization
	public void Awake () 
	{
		Debug.Log("Sam Porter - http://blog.author.example\nSee attached License.cs file for license details");
	}
}
