/*
 * Drives the main camera's intro animation as a stage machine, started through the static
 * startAnimating flag and advanced each frame in Update. Stage 0 zooms in while orbiting the
 * target, stage 1 tilts and zooms back out, stage 2 activates the console, and stage 3 sways the
 * camera slowly around the target. When animation or graphics are turned off in PlayerPrefs, a
 * fixed view replaces the zoom and tilt. Start also caps the window size on first launch.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	public Transform target;
	Vector3 center;
	Vector3 start;
	int stage = 0;
	bool direction;
	/// <summary>
	/// Static, so one startAnimating call starts every instance; Update does nothing until it is
	/// set.
	/// </summary>
	public static bool startAnimation = false;
	public bool disableAnimation;
	float degrees = 10f;
	public static int speed = 1;

	public static void startAnimating()
	{
		speed = 1;
		startAnimation = true;
	}

	void Start()
	{
		/* Only the first time the game runs, change the resolution to 75% */
		if (!PlayerPrefs.HasKey("SolridexSimhasLoadedOnce"))
		{
			PlayerPrefs.SetInt("SolridexSimhasLoadedOnce", 1);

			// Caps the window to 75% of the display: a 1920x1080 display gives 1440x810, so a
			// 1600x900 window is shrunk to 1440x810, windowed.
			int resolution_x = (int)(Screen.currentResolution.width * 0.75), resolution_y = (int)(Screen.currentResolution.height * 0.75);

			Debug.Log("Res info: " + resolution_x + ":" + resolution_y);

			Debug.Log("Screen info: " + Screen.width + ":" + Screen.height);

			if (Screen.width > resolution_x || Screen.height > resolution_y)
			{
				Screen.SetResolution(Screen.width > resolution_x ? resolution_x : Screen.width, Screen.height > resolution_y ? resolution_y : Screen.height, false);
			}
		}

		Application.runInBackground = true;
		// The orbit center is read once here, so later moves of the target are not followed.
		center = target.position;

		if (Camera.main.backgroundColor != PlayerPrefsX.GetColor("backColor", Color.black))
		{
			Camera.main.backgroundColor = PlayerPrefsX.GetColor("backColor", Color.black);
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (!startAnimation)
		{
			return;
		}

		//if actual scene is the initial screen with the logo, no animation
		if (disableAnimation)
		{
			Console.Active = true;

			return;
		}

		if ((PlayerPrefs.GetInt("animate", 1) <= 0 || PlayerPrefs.GetInt("graphics", 1) <= 0))
		{
			if (!Console.Active)
			{
				this.camera.fov = 62;

				Matrix4x4 matrix = new Matrix4x4();
				matrix.SetColumn(0, new Vector4(0.99989f, -0.01217f, -0.00824f, 0));
				matrix.SetColumn(1, new Vector4(0.00795f, 0.91943f, -0.39318f, 0));
				matrix.SetColumn(2, new Vector4(-0.01237f, -0.39308f, -0.91942f, 0));
				matrix.SetColumn(3, new Vector4(-0.01512f, -0.00152f, -0.02307f, 1));
				this.camera.worldToCameraMatrix = matrix;

				transform.RotateAround(center, Vector3.up, 360.0f);

				// The switch below runs in this same frame, so case 2 activates the console right
				// away and moves on to stage 3.
				stage = 2;
			}
		}

		switch (stage)
		{
			case 0:

				if (this.camera.fov > 18)
				{
					this.camera.fov -= Time.deltaTime * 15 * speed;
				}

				// These limits compare quaternion components, not angles in degrees.
				if (transform.rotation.y < 0)
				{
					transform.RotateAround(center, Vector3.up, degrees * Time.deltaTime * 10 * speed);
				}
				else if (this.camera.fov <= 18)
				{
					stage = 1;
				}

				break;

			case 1:

				if (transform.rotation.x > -0.2)
				{
					transform.Rotate(Vector3.left, Time.deltaTime * 10 * speed);
				}

				if (this.camera.fov < 62)
				{
					this.camera.fov += Time.deltaTime * 20 * speed;
				}
				else if (transform.rotation.x <= -0.2)
				{
					stage = 2;
				}

				break;

			case 2:

				Console.Active = true;
				stage = 3;

				break;

			case 3:
				if (PlayerPrefs.GetInt("animate", 1) <= 0)
				{
					break;
				}

				if (direction)
				{
					//upper limit for the rotation
					if (transform.rotation.y > 0.06)
					{
						direction = false;
					}
					else
					{
						transform.RotateAround(center, Vector3.up, Time.deltaTime * 2);
					}
				}
				else
				{
					//lower limit for the rotation
					if (transform.rotation.y < -0.06)
					{
						direction = true;
					}
					else
					{
						transform.RotateAround(center, Vector3.down, Time.deltaTime * 2);
					}
				}

				break;

			default:
				break;
		}
	}
}
