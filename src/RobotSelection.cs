/*
 * Tank showroom. Next and Prev cycle through Robots with wraparound and mirror the index to
 * Constants.selectedRobots. They show Play when the key "Tank" plus the index holds 1 and Buy
 * otherwise. Holding the fire button plays the camera animation and launches a random weapon every
 * frame; releasing reverses the animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class RobotSelection : MonoBehaviour {

	public Animation cameraAnim;
	public HWRWeaponSystem.WeaponController wc;
	public GameObject[] Robots;
	public GameObject playButton;
	public GameObject buyButton;
	public Text totalCashText,priceText;
    public int[] RobotsPrices;

	private int counter=0;

	bool fire;
	int random;

	void Start()
	{
		Constants.selectedRobots = counter;
		// First run: coins start at 0 and only the first tank is owned.
		if(!PlayerPrefs.HasKey(Constants.Tank0))
		{
			PlayerPrefs.SetInt(Constants.totalCoins,0);
			PlayerPrefs.SetInt(Constants.Tank0,1);
			PlayerPrefs.SetInt(Constants.Tank1,0);
			PlayerPrefs.SetInt(Constants.Tank2,0);
			PlayerPrefs.SetInt(Constants.Tank3,0);
			PlayerPrefs.SetInt(Constants.Tank4,0);
		}
	}
	void Update()
	{
		totalCashText.text = ""+PlayerPrefs.GetInt(Constants.totalCoins);
		priceText.text = ""+RobotsPrices[Constants.selectedRobots];
		if(fire)
		{
			// The int Random.Range excludes its upper bound, so any index of WeaponLists can be
			// picked. wc is set in FireCheckDown before fire turns true.
			random = Random.Range(0,wc.WeaponLists.Length);
			wc.LaunchWeapon(random);
		}
	}

	public void FireCheckDown()
	{
		wc=FindObjectOfType<HWRWeaponSystem.WeaponController>();
		cameraAnim["CameraAnim"].speed = 1f;
		cameraAnim.Play();
		fire=true;
		
	}

	public void FireCheckUp()
	{
		cameraAnim["CameraAnim"].speed = -1f;
		cameraAnim["CameraAnim"].time = cameraAnim["CameraAnim"].length;
		cameraAnim.Play();
		fire=false;
	}


	public void NextRobot()
	{
		for(int i=0;i<Robots.Length;i++)
		{
			Robots[i].SetActive(false);
		}
		// Wraps around: with 5 robots, index 4 goes to 0 here, and PrevRobot takes 0 to 4.
		if(counter < Robots.Length-1)
		{
			counter++;
		}
		else
		{
			counter=0;
		}
		Constants.selectedRobots = counter;
		string unlock = "Tank" + counter;
		if(PlayerPrefs.GetInt(unlock) == 1)
		{
			playButton.SetActive(true);
			buyButton.SetActive(false);
		}
		else
		{
			buyButton.SetActive(true);
			playButton.SetActive(false);
		}
		Robots[counter].SetActive(true);
	}
	public void PrevRobot()
	{
		for(int i=0;i<Robots.Length;i++)
		{
			Robots[i].SetActive(false);
		}
		if(counter > 0)
		{
			counter--;
		}
		else
		{
			counter= Robots.Length-1;
		}
		Debug.Log(counter);
		Constants.selectedRobots = counter;
		Robots[counter].SetActive(true);
		string unlock = "Tank" + counter;
		if(PlayerPrefs.GetInt(unlock) == 1)
		{
			playButton.SetActive(true);
			buyButton.SetActive(false);
		}
		else
		{
			buyButton.SetActive(true);
			playButton.SetActive(false);
		}
		Debug.Log(PlayerPrefs.GetInt(unlock) + "   :   " + unlock);
	}

	
	public void Play()
	{
		Application.LoadLevel("GamePlay");
	}

	public void Buy()
	{
		// counter and selectedRobots are always set together, so the price and the unlock key
		// refer to the same tank. When coins are too few nothing changes.
		if(RobotsPrices[Constants.selectedRobots] <= PlayerPrefs.GetInt(Constants.totalCoins) )
		{
			string unlock = "Tank" + counter;
			Debug.Log(Constants.selectedRobots + "    :    " + unlock);
			PlayerPrefs.SetInt(unlock,1);
			PlayerPrefs.SetInt(Constants.totalCoins,PlayerPrefs.GetInt(Constants.totalCoins) - RobotsPrices[Constants.selectedRobots]);

			playButton.SetActive(true);
			buyButton.SetActive(false);
		}
		
	}
}
