/*
 * Each frame casts a ray up to 2000 units forward from raycastPoint1. It tints crossHairImage red
 * when the hit collider is tagged Enemy and white when it hits anything else. A miss leaves the
 * last color in place.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChangeCrossHairColor : MonoBehaviour {

	public Transform raycastPoint1,raycastPoint2;
    public Image crossHairImage;
    private RaycastHit hit;
    private int counter=0;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(Physics.Raycast(raycastPoint1.position, raycastPoint1.TransformDirection(Vector3.forward) * 30, out hit, 2000))
        {
            // The debug line is only 30 units long because DrawRay uses the direction's length,
            // while the cast itself reaches 2000 units.
            Debug.DrawRay(raycastPoint1.position, raycastPoint1.transform.TransformDirection(Vector3.forward) * 30, Color.green);
            
            if(hit.collider.tag=="Enemy")
            {
                crossHairImage.color = Color.red;
                counter=counter+1;
            }
            else
            {
                crossHairImage.color=Color.white;
                counter=counter-1;
            }
        }
        

	
	}
}
