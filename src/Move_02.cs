/*
 * Each frame, moves the object forward by joystick force times speed and frame time, turns it to
 * the joystick angle, and keeps the main camera at a fixed offset; "Unit"-tagged objects entering
 * its trigger are moved to LayerOnEnter.
 */
using UnityEngine;

public class Move_02: MonoBehaviour {

	public control_joystick joystick;
	float angleAux;
	public float speed = 10f;
	public int LayerOnEnter;
	public int LayerOnExit;
	float keepTime;

	// Update is called once per frame
	void Update () {

		// Move vertically
		float vertical = joystick.force(false)*speed;

		float angleJ = joystick.GetAngle(true, true, 3);

		// A zero angle reuses the last nonzero one, so letting go of the stick keeps the current
		// heading.
		if(angleJ == 0)
			angleJ = angleAux;
		else
			angleAux = angleJ;


		vertical *= Time.deltaTime;
		transform.Translate(0, 0, vertical);
		transform.rotation = Quaternion.AngleAxis(-angleJ, Vector3.up);
		// The offset is in world space, so the camera view does not turn with the object.
		Camera.main.transform.position=transform.position+new Vector3(10,10,0);

	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Unit"))
		{
			keepTime = Time.time;
			other.gameObject.layer = LayerOnEnter;
			Debug.Log ("enter "+other.gameObject.name);
		}
	}
}
