/*
 * A keyboard-only car controller with no coins or end screens. Update turns the car's x speed into
 * distance and drains a fuel bar. FixedUpdate uses the same flip test and self-righting impulse as
 * CarControl2, but drives the wheels with weaker, free-spinning motors and half the body torque.
 */
using UnityEngine;

[System.Serializable]
public class CarControlScript : MonoBehaviour
{
	public GameObject RightWheel;
	public GameObject LeftWheel;
	public Vector2 force;
	public Transform car;
	public Transform cam;
	public static float h;
	
	public float speed;
	
	public float totaldistance;
	
	public GUITexture guibar;
	public static int cuestr;
	
	public GUIText distance;
	
	string text;
	
	public static int dst;
	
	Vector3 trigfunction;
	
	public bool palat;
	
	float strpos = 0.12f;
	
	// Use this for initialization
	public virtual void Start ()
	{
		PlayerPrefs.GetInt("car_" + GallaryCar.cur_car);
		PlayerPrefs.GetInt("scene_" + GallaryScene.cur_scene);
		PlayerPrefs.GetInt("level_" + GallaryLevel.cur_level);
		
		
		Vector3 temp = rigidbody.centerOfMass;
		temp.y -= 0.2f;
		rigidbody.centerOfMass = temp;
	}
	
	// Update is called once per frame
	public virtual void Update(){
		
		speed = rigidbody.velocity.x;
		if(speed < 0)
		{
			speed = -speed;
		}
		
		
		totaldistance += speed * Time.deltaTime;	
		
		dst = (int)totaldistance;
		text = dst.ToString();
		distance.text = "Distance : " + text;
		
		// At speed 20 each frame removes 0.00016, so a full 0.12 bar falls below 0.005 after about
		// 719 frames; nothing drains while flipped.
		if(strpos >= 0.005f && palat == false)
		{
			if(speed > 0)
			
			{
				strpos -= 0.000008f * speed;
				cuestr--;
				guibar.transform.localScale = new Vector3(strpos,0.0408f,0);
				float newx = guibar.transform.position.x - 0.000004f * speed;
				Vector3 newpos = guibar.transform.position;
				newpos.x = newx;
				guibar.transform.position = newpos;
			
			}else
			{
				strpos -= 0.000008f * -speed;				
				cuestr--;
				guibar.transform.localScale = new Vector3(strpos,0.0408f,0);
				float newx = guibar.transform.position.x - 0.000004f * -speed;
				Vector3 newpos = guibar.transform.position;
				newpos.x = newx;
				guibar.transform.position = newpos;
			
			}
		}
	}
	
	public virtual void FixedUpdate ()
	{
		// palat follows the x sign of the car's local right axis; exactly 0 keeps the last value.
		trigfunction = car.TransformDirection(Vector3.right);
		force.Set (trigfunction.x, trigfunction.y);
		
		if(trigfunction.x < 0)
		{
			palat = true;	
		}
		if(trigfunction.x > 0)
		{
			palat = false;	
		}
		
		Debug.Log("trigfunction :"+trigfunction.x);
		
		// When flipped, input is ignored and the motors keep their last setting. Below 0.005 fuel
		// the motors are turned off.
		if(palat == false && strpos >= 0.005f)
		{
		
			
			h = Input.GetAxisRaw("Horizontal");
			
			JointMotor jointMotor = LeftWheel.hingeJoint.motor;
		
			// h = 1 gives force 30 and target velocity -4000; no input sets force 0 and turns the
			// motors off.
			jointMotor.force =  (h==0?0:1) * 30;
			jointMotor.freeSpin = true;
			jointMotor.targetVelocity = -h * 4000;
		
			LeftWheel.hingeJoint.useMotor = (h != 0);
			LeftWheel.hingeJoint.motor = jointMotor;
			RightWheel.hingeJoint.useMotor = (h != 0);
			RightWheel.hingeJoint.motor = jointMotor;
		
			rigidbody.AddRelativeTorque (0, 0, -h*3000);
		
			if(Input.GetButton("Fire1"))
			{
		
										float angle = Mathf.DeltaAngle(transform.eulerAngles.z, 0);
										 
										if(Mathf.Abs(angle) > 10)
											rigidbody.AddTorque(0, 0, angle*angle*angle, ForceMode.Impulse);
				}
		}else if(strpos < 0.005f)
		{
			LeftWheel.hingeJoint.useMotor = false;
			RightWheel.hingeJoint.useMotor = false;
		}
	}
	
}
