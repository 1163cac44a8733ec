/*
 * Runs a phone dashboard. Start restores the saved unit, heading mode, language and HUD mirroring
 * from PlayerPrefs, hides the panels and waits for the location service. Update handles Android
 * keys and single-touch swipes and taps on named colliders, then redraws the clock. FixedUpdate
 * turns the tilt gauge and compass, turns successive GPS fixes into a haversine speed in the
 * chosen unit, and advances the stopwatch through stoper. The menu, confirm and picker flags
 * record which panel is open and gate the keys and swipes, while done stops one swipe from firing
 * twice. AccClimb, scheduled once a second by Main, reads the two latest fixes and the d that
 * FixedUpdate leaves behind.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class ControlGPS : MonoBehaviour
{
	public TextMesh[] TextHolder;
	[NonSerialized]
	public int day;
	[NonSerialized]
	public int hour;
	[NonSerialized]
	public int minute;
	[NonSerialized]
	public int second;
	[NonSerialized]
	public string Dday = string.Empty;
	[NonSerialized]
	public string Dhour = string.Empty;
	[NonSerialized]
	public string Dminute = string.Empty;
	[NonSerialized]
	public string Dsecond = string.Empty;
	[NonSerialized]
	public bool start;
	/// <summary>
	/// Latch set by each handled swipe and cleared in Update only when no finger touches the
	/// screen.
	/// </summary>
	[NonSerialized]
	public bool done;
	[NonSerialized]
	public float s1 = 3.6f;
	[NonSerialized]
	public float s2;
	/// <summary>
	/// Pairs of a unit label and its multiplier from metres or metres per second. The label sits at
	/// siActual and its factor at siActual + 1, so siActual stays even; siActual 6 gives "mph" with
	/// 2.23704.
	/// </summary>
	public UnityScript.Lang.Array siArr = new object[12]
	{
		"m/s",
		1,
		"km/h",
		3.6f,
		"ft/s",
		3.28084f,
		"mph",
		2.23704f,
		"m",
		1,
		"ft",
		3.28084f
	};
	[NonSerialized]
	public int siActual;
	[NonSerialized]
	public GameObject Bend;
	[NonSerialized]
	public GameObject compassHUD;
	[NonSerialized]
	public GameObject hudsPivot;
	/// <summary>
	/// Horizontal scale of the HUD pivot, 1 or -1, where -1 mirrors the HUDs; it is saved under
	/// "hudsX".
	/// </summary>
	private int hudsX = 1;
	[NonSerialized]
	public GameObject Compass;
	[NonSerialized]
	public GameObject compassParent;
	[NonSerialized]
	public GameObject altimeter;
	[NonSerialized]
	public GameObject Confirm;
	[NonSerialized]
	public GameObject Menu;
	[NonSerialized]
	public GameObject Picker;
	/// <summary>
	/// Earth radius in kilometres, used with the altitude in the distance formula in FixedUpdate.
	/// </summary>
	[NonSerialized]
	public int R = 6371;
	[NonSerialized]
	public LocationInfo lastLi;
	[NonSerialized]
	public LocationInfo currentLi;
	[NonSerialized]
	public float lat1;
	[NonSerialized]
	public float lat2;
	[NonSerialized]
	public float lon1;
	[NonSerialized]
	public float lon2;
	[NonSerialized]
	public float q1;
	[NonSerialized]
	public float q2;
	[NonSerialized]
	public float deltaQ;
	[NonSerialized]
	public float deltaL;
	[NonSerialized]
	public float a;
	[NonSerialized]
	public float c;
	[NonSerialized]
	public float d;
	[NonSerialized]
	public bool GPS;
	[NonSerialized]
	public int headType;
	[NonSerialized]
	public int language;
	public string[] words;
	public TextMesh[] languageTextHolder;
	/// <summary>
	/// These flags mark which overlay is open. Escape checks menu, then picker, then confirm, and
	/// swipes are ignored while any of them is set.
	/// </summary>
	public bool menu;
	public bool confirm;
	public bool picker;
	/// <summary>
	/// Wall-clock moment of the last pause that happened while the stopwatch ran.
	/// </summary>
	private DateTime timePaused;
	/// <summary>
	/// Part of a second the stopwatch has gathered since its last whole-second tick; a left swipe
	/// clears it.
	/// </summary>
	private float stoperTime;
	[NonSerialized]
	public float deltaTime;
	[NonSerialized]
	public bool first = true;
	[NonSerialized]
	public float prevSpeed;
	[NonSerialized]
	public float calculateAvgSpeed;
	[NonSerialized]
	public float prevAlt;
	[NonSerialized]
	public float currAlt;
	/// <summary>
	/// The d from the previous fix; AccClimb subtracts it from d.
	/// </summary>
	private float lastD;
	// Seconds between the last two fixes, over which climb and acceleration are taken.
	private float fixGap = 1f;
	public virtual IEnumerator Start()
	{
		// The default 2 selects "km/h" with factor 3.6.
		siActual = PlayerPrefs.GetInt("SiActual", 2);
		TextHolder[1].text = (string)siArr[siActual];
		s1 = (float)RuntimeServices.UnboxSingle(siArr[siActual + 1]);
		// Heading 0 is shown as magnetic and any other saved value as geographic, but FixedUpdate
		// reads trueHeading only for 1.
		headType = PlayerPrefs.GetInt("Heading", 1);
		if (headType == 0)
		{
			TextHolder[5].text = "S\nMagnetic";
		}
		else
		{
			TextHolder[5].text = "S\nGeo";
		}
		language = PlayerPrefs.GetInt("lang");
		// words interleaves the two languages, with even indices for language 0 and odd ones for
		// any other value, and each pair fills languageTextHolder[index / 2]. Under language 1,
		// words[5] goes to holder 2.
		if (language == 0)
		{
			int i = 0;
			while (i < Extensions.get_length(words))
			{
				languageTextHolder[i / 2].text = words[i];
				i += 2;
			}
		}
		else
		{
			int j = 1;
			while (j < Extensions.get_length(words))
			{
				languageTextHolder[(int)Mathf.Floor(j / 2)].text = words[j];
				j += 2;
			}
		}
		if (SystemInfo.supportsAccelerometer)
		{
			// FixedUpdate touches Bend under the same accelerometer check, so Bend is looked up
			// only when it will be used.
			Bend = GameObject.Find("Bend Pivot");
			GameObject bendAngle = GameObject.Find("Bend Angle");
			bendAngle.transform.localScale = Vector3.zero;
			Hash bendArgs = new Hash();
			bendArgs.Add("x", 0.15f);
			bendArgs.Add("y", 0.15f);
			bendArgs.Add("z", 0.15f);
			bendArgs.Add("time", 2);
			bendArgs.Add("delay", 3);
			bendArgs.Add("easeType", "easeOutElastic");
			iTween.ScaleTo(bendAngle, bendArgs);
			TextHolder[3].text = "0°";
		}
		// The compass, its HUD and the altimeter start at zero scale and are grown by FixedUpdate
		// on the first step with GPS; without GPS they stay hidden.
		Compass = GameObject.Find("Compass Pivot");
		compassParent = GameObject.Find("Compass");
		compassParent.transform.localScale = Vector3.zero;
		compassHUD = GameObject.Find("CompassHUD");
		compassHUD.transform.localScale = Vector3.zero;
		hudsPivot = GameObject.Find("Huds Pivot");
		hudsX = PlayerPrefs.GetInt("hudsX", 1);
		hudsPivot.transform.localScale = new Vector3(hudsX, 1, 1);
		altimeter = GameObject.Find("AltimeterBG");
		altimeter.transform.localScale = Vector3.zero;
		// Confirm, Menu and Picker are parked at their hidden spots. Update moves Confirm and Menu
		// to y 0.88 and Picker to y 3.2 to show them, and back here to hide them.
		Confirm = GameObject.Find("BG Cube");
		Confirm.transform.position = new Vector3(-0.09f, -2.9f, -1.16f);
		Menu = GameObject.Find("Menu Cube");
		Menu.transform.position = new Vector3(-0.09f, 6.1f, -1.16f);
		Picker = GameObject.Find("Picker Pivot");
		Picker.transform.position = new Vector3(1, 5.5f, -4);
		Input.gyro.updateInterval = 1;
		if (Input.location.isEnabledByUser && SystemInfo.supportsLocationService)
		{
			Input.compass.enabled = true;
			// Asks for 5 m accuracy with updates every 5 m, then polls once a second for up to 20
			// seconds while the service is initializing.
			Input.location.Start(5, 5);
			int maxWait = 20;
			while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
			{
				yield return new WaitForSeconds(1f);
				maxWait--;
			}
			// GPS becomes true only if the wait ended with polls left and the status is not
			// Failed. When location is off or unsupported, GPS keeps its false default and the GPS
			// part of FixedUpdate never runs.
			if (maxWait < 1)
			{
				GPS = false;
			}
			else if (Input.location.status == LocationServiceStatus.Failed)
			{
				GPS = false;
			}
			else
			{
				GPS = true;
			}
		}
	}

	public virtual void Update()
	{
		// Escape closes the open menu, else the picker, else raises the confirm panel. With
		// confirm already up it does nothing, and only a tap on Nie Cube or Tak Cube answers it.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			if (menu)
			{
				Hash menuArgs = new Hash();
				menuArgs.Add("x", -0.09f);
				menuArgs.Add("y", 6.1f);
				menuArgs.Add("z", -1.16f);
				menuArgs.Add("time", 1.1f);
				menuArgs.Add("easeType", "easeOutExpo");
				iTween.MoveTo(Menu, menuArgs);
				menu = false;
			}
			else if (picker)
			{
				Hash pickerArgs = new Hash();
				pickerArgs.Add("position", new Vector3(1f, 5.5f, -4f));
				pickerArgs.Add("time", 0.5f);
				pickerArgs.Add("easeType", "easeOutExpo");
				iTween.MoveTo(Picker, pickerArgs);
				picker = false;
			}
			else if (!confirm)
			{
				confirm = true;
				Hash confirmArgs = new Hash();
				confirmArgs.Add("x", -0.09f);
				confirmArgs.Add("y", 0.88f);
				confirmArgs.Add("z", -1.16f);
				confirmArgs.Add("time", 2);
				confirmArgs.Add("easeType", "easeOutElastic");
				iTween.MoveTo(Confirm, confirmArgs);
			}
		}
		// The Menu key opens the menu only when no panel is open. When this test fails, the touch
		// branch below still runs in the same frame.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Menu) && !menu && !confirm && !picker)
		{
			menu = true;
			Hash menuArgs = new Hash();
			menuArgs.Add("x", -0.09f);
			menuArgs.Add("y", 0.88f);
			menuArgs.Add("z", -1.16f);
			menuArgs.Add("time", 2);
			menuArgs.Add("easeType", "easeOutElastic");
			iTween.MoveTo(Menu, menuArgs);
		}
		else if (Application.platform == RuntimePlatform.Android && Input.touchCount == 1)
		{
			RaycastHit hitInfo = default(RaycastHit);
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
			if (Physics.Raycast(ray, out hitInfo))
			{
				// Swipes act once per gesture, because done stays set until every finger lifts, so
				// a long drag cannot toggle twice. They are ignored while any panel is open.
				if (Input.GetTouch(0).phase == TouchPhase.Moved && !done && !picker && !confirm && !menu)
				{
					if (hitInfo.collider.name == "Stoper" || hitInfo.collider.name == "StoperHUD")
					{
						// A rightward drag of more than 5 pixels in one frame starts or stops the
						// stopwatch. A leftward drag past -5 stops it and clears every counter and
						// the shown time.
						if (deltaPosition.x > 5f)
						{
							start = !start;
							done = true;
						}
						if (deltaPosition.x < -5f)
						{
							start = false;
							day = 0;
							hour = 0;
							minute = 0;
							second = 0;
							stoperTime = 0f;
							Dday = string.Empty;
							Dhour = string.Empty;
							Dminute = string.Empty;
							Dsecond = string.Empty;
							TextHolder[0].text = "00:00:00:00";
							done = true;
						}
					}
					if (hitInfo.collider.name == "SI" || hitInfo.collider.name == "spdHUD" || hitInfo.collider.name == "altHUD")
					{
						// Vertical drags step siActual by 2 with wrap-around through 0, 2, 4 and
						// 6, so only m/s, km/h, ft/s and mph are reached. From 6, an upward step
						// gives 8, which is past 7 and wraps to 0 (m/s). Each choice is saved at
						// once.
						if (deltaPosition.y > 7f)
						{
							siActual += 2;
							if (siActual > 7)
							{
								siActual = 0;
							}
							TextHolder[1].text = (string)siArr[siActual];
							s1 = (float)RuntimeServices.UnboxSingle(siArr[siActual + 1]);
							done = true;
							PlayerPrefs.SetInt("SiActual", siActual);
							PlayerPrefs.Save();
						}
						else if (deltaPosition.y < -5f)
						{
							siActual -= 2;
							if (siActual < 0)
							{
								siActual = 6;
							}
							TextHolder[1].text = (string)siArr[siActual];
							s1 = (float)RuntimeServices.UnboxSingle(siArr[siActual + 1]);
							done = true;
							PlayerPrefs.SetInt("SiActual", siActual);
							PlayerPrefs.Save();
						}
					}
				}
				// Taps act when the touch begins and, unlike swipes, are not gated by done or by
				// the panel flags.
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					if (hitInfo.collider.name == "Tak Cube")
					{
						// Location is stopped before the quit.
						Input.location.Stop();
						Application.Quit();
					}
					else if (hitInfo.collider.name == "Nie Cube")
					{
						Hash confirmArgs = new Hash();
						confirmArgs.Add("x", -0.09f);
						confirmArgs.Add("y", -2.9f);
						confirmArgs.Add("z", -1.16f);
						confirmArgs.Add("time", 1);
						confirmArgs.Add("easeType", "easeOutExpo");
						iTween.MoveTo(Confirm, confirmArgs);
						confirm = false;
					}
					else if (hitInfo.collider.name == "Jezyk Cube")
					{
						// The saved value, not the field, decides the toggle, and the labels are
						// rewritten from the other half of words.
						language = PlayerPrefs.GetInt("lang");
						if (language == 0)
						{
							PlayerPrefs.SetInt("lang", 1);
							PlayerPrefs.Save();
							int i = 1;
							while (i < Extensions.get_length(words))
							{
								language = 1;
								languageTextHolder[(int)Mathf.Floor(i / 2)].text = words[i];
								i += 2;
							}
						}
						else
						{
							PlayerPrefs.SetInt("lang", 0);
							PlayerPrefs.Save();
							int j = 0;
							while (j < Extensions.get_length(words))
							{
								language = 0;
								languageTextHolder[j / 2].text = words[j];
								j += 2;
							}
						}
					}
					else if (hitInfo.collider.name == "HUD Cube")
					{
						// Only 1 and -1 are handled, so any other saved hudsX makes this tap do
						// nothing.
						switch (hudsX)
						{
						case 1:
						{
							Hash hudsArgs = new Hash();
							hudsArgs.Add("scale", new Vector3(-1f, 1f, 1f));
							hudsArgs.Add("time", 2.2f);
							hudsArgs.Add("easeType", "easeOutExpo");
							iTween.ScaleTo(hudsPivot, hudsArgs);
							hudsX = -1;
							PlayerPrefs.SetInt("hudsX", -1);
							PlayerPrefs.Save();
							break;
						}
						case -1:
						{
							Hash hudsArgs = new Hash();
							hudsArgs.Add("scale", new Vector3(1f, 1f, 1f));
							hudsArgs.Add("time", 2.2f);
							hudsArgs.Add("easeType", "easeOutExpo");
							iTween.ScaleTo(hudsPivot, hudsArgs);
							hudsX = 1;
							PlayerPrefs.SetInt("hudsX", 1);
							PlayerPrefs.Save();
							break;
						}
						}
					}
					else if (hitInfo.collider.name == "Compass")
					{
						// Toggles between true (1) and magnetic (0) heading, changing the text and
						// the saved value together.
						if (headType == 1)
						{
							headType = 0;
							PlayerPrefs.SetInt("Heading", 0);
							PlayerPrefs.Save();
							TextHolder[5].text = "S\nMagnetic";
						}
						else
						{
							headType = 1;
							PlayerPrefs.SetInt("Heading", 1);
							PlayerPrefs.Save();
							TextHolder[5].text = "S\nGeo";
						}
					}
					else if (hitInfo.collider.name == "Color Cube")
					{
						// One tap hides the menu and brings in the picker, moving the open flag
						// from menu to picker.
						Hash menuArgs = new Hash();
						menuArgs.Add("x", -0.09f);
						menuArgs.Add("y", 6.1f);
						menuArgs.Add("z", -1.16f);
						menuArgs.Add("time", 1.1f);
						menuArgs.Add("easeType", "easeOutExpo");
						iTween.MoveTo(Menu, menuArgs);
						Hash pickerArgs = new Hash();
						pickerArgs.Add("position", new Vector3(1f, 3.2f, -4f));
						pickerArgs.Add("time", 2);
						pickerArgs.Add("easeType", "easeOutElastic");
						iTween.MoveTo(Picker, pickerArgs);
						picker = true;
						menu = false;
					}
					else if (hitInfo.collider.name == "OK Cube")
					{
						Hash pickerArgs = new Hash();
						pickerArgs.Add("position", new Vector3(1f, 5.5f, -4f));
						pickerArgs.Add("time", 0.5f);
						pickerArgs.Add("easeType", "easeOutExpo");
						iTween.MoveTo(Picker, pickerArgs);
						picker = false;
					}
				}
			}
		}
		if (Application.platform == RuntimePlatform.Android && Input.touchCount == 0)
		{
			done = false;
		}
		// Both tables hold the language 0 names first, then the language 1 names. DayOfWeek counts
		// Sunday as 0, so language 1 on a Wednesday (3) reads dayNames[10], and March reads
		// monthNames[14]. Any other language leaves both names null.
		string[] monthNames = new string[24]
		{
			"stycz",
			"luty",
			"mar",
			"kwiec",
			"maj",
			"czerw",
			"lip",
			"sierp",
			"wrzes",
			"paźdz",
			"listop",
			"grudz",
			"Jan",
			"Feb",
			"Mar",
			"Apr",
			"May",
			"June",
			"July",
			"Aug",
			"Sept",
			"Oct",
			"Nov",
			"Dec"
		};
		string[] dayNames = new string[14]
		{
			"niedziela",
			"poniedziałek",
			"wtorek",
			"środa",
			"czwartek",
			"piątek",
			"sobota",
			"Sunday",
			"Monday",
			"Tuesday",
			"Wednesday",
			"Thursday",
			"Friday",
			"Saturday"
		};
		string dayName = null;
		string monthName = null;
		object hourText = null;
		object minuteText = null;
		object secondText = null;
		int dayOfWeek = (int)DateTime.Now.DayOfWeek;
		int month = DateTime.Now.Month;
		switch (language)
		{
		case 0:
			dayName = dayNames[dayOfWeek];
			monthName = monthNames[month - 1];
			break;
		case 1:
			dayName = dayNames[7 + dayOfWeek];
			monthName = monthNames[12 + month - 1];
			break;
		}
		// Each field is padded to two digits; hours from 10 up go in as the number itself.
		if (DateTime.Now.Hour < 10)
		{
			hourText = RuntimeServices.op_Addition("0", DateTime.Now.Hour);
		}
		else
		{
			hourText = DateTime.Now.Hour;
		}
		if (DateTime.Now.Minute < 10)
		{
			minuteText = RuntimeServices.op_Addition("0", DateTime.Now.Minute);
		}
		else
		{
			minuteText = RuntimeServices.op_Addition(string.Empty, DateTime.Now.Minute);
		}
		if (DateTime.Now.Second < 10)
		{
			secondText = RuntimeServices.op_Addition("0", DateTime.Now.Second);
		}
		else
		{
			secondText = RuntimeServices.op_Addition(string.Empty, DateTime.Now.Second);
		}
		// The separator between minutes and seconds blinks: on odd seconds it becomes a space, so
		// at 9:05:07 the first line ends "09:05 07".
		if (DateTime.Now.Second % 2 == 0)
		{
			TextHolder[7].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, dayName), ", "), hourText), ":"), minuteText), ":"), secondText), "\n"), DateTime.Now.Day), " "), monthName), " "), DateTime.Now.Year);
		}
		else
		{
			TextHolder[7].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, dayName), ", "), hourText), ":"), minuteText), " "), secondText), "\n"), DateTime.Now.Day), " "), monthName), " "), DateTime.Now.Year);
		}
	}

	public virtual void OnApplicationPause(bool paused)
	{
		// A pause while the stopwatch runs records the moment. Coming back to it adds the whole
		// seconds away to the count, carried as stoper carries. Any other call changes nothing.
		if (paused && start)
		{
			timePaused = DateTime.Now;
			return;
		}
		if (start)
		{
			// The time away is added as a TimeSpan and split again so the carries come out right.
			// 23:59:50 plus 15 s away gives 1 day 00:00:05. Part-seconds are dropped, and the
			// display catches up only at the next stoper tick.
			TimeSpan count = new TimeSpan(day, hour, minute, second) + (DateTime.Now - timePaused);
			day = count.Days;
			hour = count.Hours;
			minute = count.Minutes;
			second = count.Seconds;
		}
	}

	public virtual void FixedUpdate()
	{
		if (SystemInfo.supportsAccelerometer)
		{
			// The gauge eases toward acceleration.x × 90, so a full sideways tilt aims at 90
			// degrees.
			Bend.transform.localEulerAngles = new Vector3(0f, Mathf.LerpAngle(Bend.transform.localEulerAngles.y, Input.acceleration.x * 90f, Time.deltaTime * 4f), 0f);
			// localEulerAngles.y lies between 0 and 360, so a tilt either way shows as a size from
			// 0 to 180; y 350 shows "10°".
			if (Bend.transform.localEulerAngles.y <= 180f)
			{
				TextHolder[3].text = RuntimeServices.op_Addition(Mathf.Round(Bend.transform.localEulerAngles.y), "°");
			}
			else
			{
				if (Bend.transform.localEulerAngles.y > 180f)
				{
					TextHolder[3].text = RuntimeServices.op_Addition(360 - Mathf.Round(Bend.transform.localEulerAngles.y), "°");
				}
			}
		}
		// While running, the fixed steps add up in stoperTime, and each whole second starts stoper,
		// which adds one to the second counter before it yields.
		if (start && (stoperTime += Time.deltaTime) >= 1f)
		{
			stoperTime -= 1f;
			StartCoroutine(stoper());
		}
		// Counts on every step, with or without GPS, until a new fix resets it.
		deltaTime += Time.deltaTime;
		if (GPS && SystemInfo.supportsLocationService)
		{
			if (first)
			{
				Input.compass.enabled = true;
				Hash compassArgs = new Hash();
				compassArgs.Add("x", 0.18f);
				compassArgs.Add("y", 0.18f);
				compassArgs.Add("z", 0.18f);
				compassArgs.Add("time", 2);
				compassArgs.Add("delay", 1);
				compassArgs.Add("easeType", "easeOutElastic");
				iTween.ScaleTo(compassParent, compassArgs);
				Hash compassHudArgs = new Hash();
				compassHudArgs.Add("scale", new Vector3(2.36f, 2.36f, 2.36f));
				compassHudArgs.Add("time", 2);
				compassHudArgs.Add("delay", 1);
				compassHudArgs.Add("easeType", "easeOutElastic");
				iTween.ScaleTo(compassHUD, compassHudArgs);
				Hash altimeterArgs = new Hash();
				altimeterArgs.Add("scale", new Vector3(0.1f, 0.1f, 0.11f));
				altimeterArgs.Add("time", 2);
				altimeterArgs.Add("delay", 2);
				altimeterArgs.Add("easeType", "easeOutElastic");
				iTween.ScaleTo(altimeter, altimeterArgs);
			}
			float heading = default(float);
			// A headType other than 0 or 1 leaves heading at 0.
			if (headType == 0)
			{
				heading = Input.compass.magneticHeading;
			}
			else if (headType == 1)
			{
				heading = Input.compass.trueHeading;
			}
			Compass.transform.localEulerAngles = new Vector3(0f, Mathf.LerpAngle(Compass.transform.localEulerAngles.y, heading, Time.deltaTime * 4f), 0f);
			// The shown figure is 360 minus the pivot angle, so once the pivot settles, heading 90
			// reads "270°" and heading 0 reads "360°".
			TextHolder[4].text = RuntimeServices.op_Addition(360 - Mathf.Round(Compass.transform.localEulerAngles.y), "°");
			// prevSpeed holds the previous step's smoothed speed, which is where this step's
			// easing starts.
			prevSpeed = calculateAvgSpeed;
			// The distance is recomputed only when lastData differs from the stored fix. The
			// previous fix is shifted back first.
			if (!first && !RuntimeServices.EqualityOperator(currentLi, Input.location.lastData))
			{
				lastD = d;
				lastLi = currentLi;
				currentLi = Input.location.lastData;
				lat1 = currentLi.latitude;
				lat2 = lastLi.latitude;
				lon1 = currentLi.longitude;
				lon2 = lastLi.longitude;
				currAlt = currentLi.altitude;
				// Degrees are turned into radians, and a and c are the haversine terms, with c the
				// central angle between the two fixes. The order lat2 - lat1 does not matter
				// because the differences are squared.
				q1 = lat1 * 0.017453292f;
				q2 = lat2 * 0.017453292f;
				deltaQ = (lat2 - lat1) * 0.017453292f;
				deltaL = (lon2 - lon1) * 0.017453292f;
				a = Mathf.Sin(deltaQ / 2f) * Mathf.Sin(deltaQ / 2f) + Mathf.Cos(q1) * Mathf.Cos(q2) * Mathf.Sin(deltaL / 2f) * Mathf.Sin(deltaL / 2f);
				c = 2f * Mathf.Atan2(Mathf.Sqrt(a), Mathf.Sqrt(1f - a));
				// Distance is the radius plus the altitude, both in km, times angle, times 1000,
				// times the unit factor, divided by the seconds since the previous fix. At sea
				// level, c = 1e-5 rad gives 6371 × 1e-5 × 1000 ≈ 63.7 m. Over deltaTime = 5 s that
				// is 12.7 m/s, which shows as about 45.9 with s1 = 3.6.
				d = (R + currAlt / 1000f) * c * 1000f * s1 / deltaTime;
				// d is in the chosen unit, so the cut-off means 800 km/h, 800 mph and so on. The
				// first new fix is paired with the LocationInfo that currentLi held before any fix
				// was stored.
				if (d > 800f)
				{
					d = 0f;
				}
				fixGap = deltaTime;
				deltaTime = 0f;
			}
			// When no new fix has come for over 2 s, speed decays toward 0 at half rate; otherwise
			// it eases toward the latest d. With a 0.02 s step, each step covers 2% of the gap to
			// d.
			if (deltaTime > 2f && RuntimeServices.EqualityOperator(currentLi, Input.location.lastData))
			{
				calculateAvgSpeed = Mathf.Lerp(prevSpeed, 0f, Time.deltaTime * 0.5f);
			}
			else
			{
				calculateAvgSpeed = Mathf.Lerp(prevSpeed, d, Time.deltaTime);
			}
			// prevAlt keeps the shown altitude, which eases toward the last fix's.
			float smoothedAlt = prevAlt = Mathf.Lerp(prevAlt, currAlt, Time.deltaTime);
			// Speed is rounded and shown between 0 and 1228.
			TextHolder[2].text = RuntimeServices.op_Addition(string.Empty, Mathf.Round(Mathf.Clamp(calculateAvgSpeed, 0f, 1228f)));
			// siActual 0 and 2 (m/s, km/h) show altitude in metres, and 4 and 6 show it in feet.
			if (siActual < 3)
			{
				TextHolder[6].text = RuntimeServices.op_Addition(string.Empty, Mathf.Round(smoothedAlt));
				TextHolder[11].text = "m";
			}
			else
			{
				TextHolder[6].text = RuntimeServices.op_Addition(string.Empty, Mathf.Round(smoothedAlt * 3.28084f));
				TextHolder[11].text = "ft";
			}
			switch (language)
			{
			case 1:
				// The coordinates come from the latest stored fix, not from lastData.
				TextHolder[8].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Lat: ", lat1), "\nLon: "), lon1);
				break;
			case 0:
				TextHolder[8].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Szer: ", lat1), "\nDł: "), lon1);
				break;
			}
			// first is cleared only here, so the reveal animation runs once and the fix comparison
			// begins on the next step.
			first = false;
		}
	}

	/// <summary>
	/// Runs once a second from Main's InvokeRepeating, so between fixes it repeats the same
	/// figures.
	/// </summary>
	public virtual void AccClimb()
	{
		if (siActual < 3)
		{
			// The climb figure is the altitude difference between the last two fixes, and the
			// acceleration their speed difference back in m/s, both over the gap between them,
			// converted to feet for the imperial units.
			TextHolder[9].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, Mathf.Round((currentLi.altitude - lastLi.altitude) / fixGap)), " m/s");
			// With s1 at 3.6, d going from 36 to 54 is 5 m/s faster, and over a fixGap of 2.5 that
			// shows as 2 m/s².
			TextHolder[10].text = RuntimeServices.op_Addition(Mathf.Round((d - lastD) / s1 / fixGap), " m/s²   Limit");
		}
		else
		{
			TextHolder[9].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, Mathf.Round((currentLi.altitude - lastLi.altitude) * 3.28084f / fixGap)), " ft/s");
			TextHolder[10].text = RuntimeServices.op_Addition(Mathf.Round((d - lastD) / s1 * 3.28084f / fixGap), " ft/s²   Limit");
		}
	}

	/// <summary>
	/// Adds one second per call, carries through minutes, hours and days, and pads each field to
	/// two digits, so 00:00:59:59 becomes 00:01:00:00; days past 99 show three digits. All the work
	/// comes before the yield, so it takes effect inside the StartCoroutine call.
	/// </summary>
	public virtual IEnumerator stoper()
	{
		if (start)
		{
			second++;
			if (second > 59)
			{
				minute++;
				second = 0;
			}
			if (minute > 59)
			{
				hour++;
				minute = 0;
			}
			if (hour > 23)
			{
				day++;
				hour = 0;
			}
			if (day < 10)
			{
				Dday = RuntimeServices.op_Addition("0", day);
			}
			else if (day >= 10)
			{
				Dday = RuntimeServices.op_Addition(string.Empty, day);
			}
			if (hour < 10)
			{
				Dhour = RuntimeServices.op_Addition("0", hour);
			}
			else if (hour >= 10)
			{
				Dhour = RuntimeServices.op_Addition(string.Empty, hour);
			}
			if (minute < 10)
			{
				Dminute = RuntimeServices.op_Addition("0", minute);
			}
			else if (minute >= 10)
			{
				Dminute = RuntimeServices.op_Addition(string.Empty, minute);
			}
			if (second < 10)
			{
				Dsecond = RuntimeServices.op_Addition("0", second);
			}
			else if (second >= 10)
			{
				Dsecond = RuntimeServices.op_Addition(string.Empty, second);
			}
			TextHolder[0].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Dday, ":"), Dhour), ":"), Dminute), ":"), Dsecond);
			yield return new WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// Schedules AccClimb at once and every second after, writes the unit and stopwatch labels, and
	/// sets Screen.sleepTimeout to -1 so the screen stays awake. If this runs after Start, its
	/// "km/h" label replaces the unit Start wrote.
	/// </summary>
	public virtual void Main()
	{
		InvokeRepeating("AccClimb", 0f, 1f);
		TextHolder[1].text = "km/h";
		TextHolder[0].text = "00:00:00:00";
		Screen.sleepTimeout = -1;
	}
}
