/*
 * Singleton holding player health; damage lowers curHP, updates the bar fraction and, at zero or
 * below, shows the end screen.
 */
using UnityEngine;


public class Player : MonoBehaviour {
	
	public static Player Instance;

	public UnityStandardAssets.Characters.FirstPerson.FirstPersonController PlayerFPS;

	public float curHP;
	public float maxHP;

	public UI2DSprite hpBar;
	public int currentWeaponNum;
	public bool isAnyWeaponActive;

	public GameObject FireCircle;

	void Awake ()
	{
		Instance = this;
	}
	
	void Start ()
	{
		curHP = maxHP;
	}	


	public void Init()
	{
		curHP = maxHP;
	}
	
	public void GetDamage (float dmg)
	{
		curHP -=dmg;
		// With maxHP 100 and curHP 25, the bar fill is 0.25.
		hpBar.fillAmount = curHP / maxHP;
		if (curHP<=0)
		{
			LabSelect.Instance.ShowEndGame();
		}
	}			

}
