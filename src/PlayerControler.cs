/*
 * Activates the tank picked in the menu by index Constants.selectedRobots and takes its ray
 * origin. In story mode it moves the tank to that level's spawn point, and it hands the tank's
 * transform to the minimap. Each frame it raycasts from the tank's ray point and turns the
 * crosshair red on an Enemy-tagged hit and green on any other hit.
 */
using UnityEngine;
using HWRWeaponSystem;
using HWRcomponent;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class PlayerControler : MonoBehaviour
{
	public Transform raycastPoint1;
	public Image crossHairImage;
	private RaycastHit hit;
	private int counter=0;
	public Transform[] playerPositions;
	public MapCanvasController miniMap;
	public TankCamera tankCam;
	public GameObject[] tanks;
	public static PlayerControler instance;

	void Start ()
	{
		instance=this;
		tanks[Constants.selectedRobots].SetActive(true);
		raycastPoint1 = tanks[Constants.selectedRobots].GetComponent<Tank>().rayCastPos;
		if(Constants.levelMode!="SurvivalMode")
		{
			tanks[Constants.selectedRobots].transform.position = playerPositions[Constants.level-1].position;
		}
		miniMap.playerTransform=tanks[Constants.selectedRobots].transform;
	}

	void Update ()
	{
		// Once the round has failed, the crosshair stops updating and keeps its last color.
		if(Physics.Raycast(raycastPoint1.position, raycastPoint1.TransformDirection(Vector3.forward) * 30, out hit, 2000) && !Constants.GameFailed)
		{
			Debug.DrawRay(raycastPoint1.position, raycastPoint1.transform.TransformDirection(Vector3.forward) * 30, Color.green);

			if(hit.collider.tag=="Enemy")
			{
				crossHairImage.color = Color.red;
				counter=counter+1;
			}
			else
			{
				crossHairImage.color=Color.green;
				counter=counter-1;
			}
		}


	
	}
}
