/*
 * Drives a two-stage selection screen where each stage cycles its own index between minIndex and
 * maxIndex and shows only the matching entry of selectItems. Select moves from stage 0 to stage 1,
 * and confirming stage 1 passes both indexes to LabGame.Open and swaps to the game panel.
 * ShowEndGame hides the joystick and shows the end panel.
 */
using UnityEngine;

public class LabSelect : MonoBehaviour {

	public static LabSelect Instance;
	public GameObject selectContainer;
	public GameObject gameContainer;
	public GameObject endGameContainer;
	public int stage;
	public int[] itemIndexes;
	public GameObject[] selectItems;
	public int[] minIndex;
	public int[] maxIndex;

	private int prevIndex;

	// Use this for initialization
	void Awake () {
		Instance = this;

		if (selectItems.Length > 0)
		{
			selectItems[0].SetActive(true);
		}

	}
	
	void Start () {
		ShowSelect();
	}

	public void SwitchLeft()
	{
		// Wraps around, so at minIndex the index jumps to maxIndex; prevIndex keeps the old entry
		// so it can be hidden.
		prevIndex = itemIndexes[stage];

		if (itemIndexes[stage] == minIndex[stage])
		{
			itemIndexes[stage] = maxIndex[stage];
		}	
		else 
			itemIndexes[stage]--;

		selectItems[prevIndex].SetActive(false);
		selectItems[itemIndexes[stage]].SetActive(true);
	}

	public void SwitchRight()
	{
		prevIndex = itemIndexes[stage];

		if (itemIndexes[stage] == maxIndex[stage])
		{
			itemIndexes[stage] = minIndex[stage];
		}	
		else 
			itemIndexes[stage]++;

		selectItems[prevIndex].SetActive(false);
		selectItems[itemIndexes[stage]].SetActive(true);
	}

	public void ShowSelect()
	{
		selectContainer.SetActive(true);
		gameContainer.SetActive(false);
		endGameContainer.SetActive(false);
	}

	public void CloseSelect()
	{
		selectContainer.SetActive(false);
		gameContainer.SetActive(true);
	}

	public void ShowEndGame()
	{
		LabGame.Instance.HideJoystick();
		gameContainer.SetActive(false);
		endGameContainer.SetActive(true);
	}

	public void LoadGame()
	{
		// The second index is shifted down by 7, so a stage-1 index of 7 reaches Open as 0.
		LabGame.Instance.Open(itemIndexes[0], itemIndexes[1]-7);
		CloseSelect();
	}

	public void Select()
	{
		if (stage == 1)
		{
			LoadGame();
			return;
		}

		prevIndex = itemIndexes[stage];
		stage++;
		itemIndexes[stage] = minIndex[stage];

		selectItems[prevIndex].SetActive(false);
		selectItems[itemIndexes[stage]].SetActive(true);

	}

}
