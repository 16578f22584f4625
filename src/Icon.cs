/*
 * Keeps its GameObject active only when the app channel equals "4399".
 */
using UnityEngine;

public class Icon : MonoBehaviour
{
	void Start ()
    {
        gameObject.SetActive(TJApp.channel.Equals("4399"));
	}
}
