/*
 * Publishes itself in Awake so LabGame can show or hide the take button through the static
 * Instance.
 */
using UnityEngine;

public class GameUIController : MonoBehaviour {

	public static GameUIController Instance;

	public GameObject buttonTake;

	void Awake () {
		Instance = this;
	}

	public void ButtonTakeSetActive(bool flag)
	{
		buttonTake.SetActive(flag);
	}
}
