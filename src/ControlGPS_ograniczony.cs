/*
 * Runs a phone dashboard from one Unity component: a stopwatch, a speedometer, an altimeter, a
 * compass, a tilt gauge and a localized date and clock, all written into TextMesh slots. Start
 * reads the saved preferences, finds scene objects by name, plays the entry animations, then waits
 * for the location service and sets GPS only if it comes up. On Android, Update handles the back
 * and menu keys and one-finger touches that open and close the menu, confirm, picker and help
 * panels, which share a set of bool flags; on every platform it redraws the clock each frame.
 * FixedUpdate drives the tilt and compass dials, starts one stoper call per accumulated second
 * while the stopwatch runs, and turns successive location fixes into a smoothed speed and
 * altitude. OnApplicationPause adds the time spent in the background to a running stopwatch count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The component holds all dashboard state itself, and the other methods reach the scene objects
/// only through the GameObject fields that Start looks up by name.
/// </summary>
[System.Serializable]
public class ControlGPS_ograniczony : MonoBehaviour
{

     /// <summary>
     /// Slots by index: 0 stopwatch, 1 speed unit name, 2 speed, 3 tilt angle, 4 compass heading, 5
     /// heading-mode label, 6 altitude, 7 altitude unit, 8 date and clock. The array therefore
     /// needs at least nine entries.
     /// </summary>
     public TextMesh[] TextHolder;
     /// <summary>
     /// These renderers are enabled while the HUD has normal x scale and disabled while it is
     /// mirrored, and every change of hudsX switches them to match.
     /// </summary>
     public MeshRenderer[] hudHide; 

     /// <summary>
     /// Zero offset for the tilt dial, in degrees. It is set to acceleration.x * 90 when Bend Angle
     /// is tapped and saved under "adjustBend". For example, a tap at acceleration.x 0.1 stores 9,
     /// so that pose then reads 0°.
     /// </summary>
     private float adjustBend;
     /// <summary>
     /// Stopwatch count. stoper carries each field into the next one at 60 seconds, 60 minutes and
     /// 24 hours, and a left swipe sets all of them back to zero.
     /// </summary>
     [NonSerialized]
     public int day;
     [NonSerialized]
     public int hour;
     [NonSerialized]
     public int minute;
     [NonSerialized]
     public int second;
     /// <summary>
     /// Two-digit padded text for each count field. stoper builds these and joins them into
     /// TextHolder[0] as dd:hh:mm:ss.
     /// </summary>
     [NonSerialized]
     public string Dday = String.Empty;
     [NonSerialized]
     public string Dhour = String.Empty;
     [NonSerialized]
     public string Dminute = String.Empty;
     [NonSerialized]
     public string Dsecond = String.Empty;
     /// <summary>
     /// Stopwatch running flag. A right swipe toggles it and a left swipe clears it; FixedUpdate
     /// and stoper both test it before ticking.
     /// </summary>
     [NonSerialized]
     public bool start;
     /// <summary>
     /// Set once a swipe in the current touch has acted, so a long swipe spread over several frames
     /// fires only once. Update clears it when no finger is down.
     /// </summary>
     [NonSerialized]
     public bool done;

     /// <summary>
     /// Factor from m/s to the selected speed unit, read from the siArr entry after the unit name;
     /// km/h gives 3.6.
     /// </summary>
     [NonSerialized]
     public float s1 = 3.6f;
     [NonSerialized]
     public float s2;
     /// <summary>
     /// Alternates a unit name with its m/s factor, so siActual points at a name and siActual + 1
     /// at its factor. The wrap rules in Update keep siActual at 0, 2, 4 or 6, which are the first
     /// four pairs.
     /// </summary>
     public UnityScript.Lang.Array siArr = new object[]{"m/s", 1, "km/h", 3.6f, "ft/s", 3.2808399f, "mph", 2.23704f, "m", 1, "ft", 3.2808399f};
     /// <summary>
     /// Even index into siArr, saved under "SI" with a default of 2 (km/h). FixedUpdate tests
     /// siActual &lt; 3, so 0 and 2 show altitude in metres and 4 and 6 show it in feet.
     /// </summary>
     [NonSerialized]
     public int siActual;

     /// <summary>
     /// The Info tap activates this object; the Help tap or the back key deactivates it again.
     /// </summary>
     public GameObject helpPlane;
     /// <summary>
     /// Tilt dial pivot. Start looks it up only when the device reports an accelerometer, and
     /// FixedUpdate uses it only under the same test.
     /// </summary>
     [NonSerialized]
     public GameObject Bend;
     /// <summary>
     /// The "Land" object. Its x scale of 1 or -1 shows the HUD normally or mirrored.
     /// </summary>
     [NonSerialized]
     public GameObject hudsPivot;
     /// <summary>
     /// HUD orientation, 1 for normal or -1 for mirrored, saved under "hudsX"; Start treats a
     /// stored 0 as 1.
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
     /// Radius in kilometres used in the distance formula. The fix altitude, converted to
     /// kilometres, is added to it.
     /// </summary>
     [NonSerialized]
     public int R = 6371;

     /// <summary>
     /// The previous and the current location fix. A new fix is detected when
     /// Input.location.lastData no longer equals currentLi.
     /// </summary>
     [NonSerialized]
     public LocationInfo lastLi;
     [NonSerialized]
     public LocationInfo currentLi;

     /// <summary>
     /// lat1 and lon1 come from the current fix and lat2 and lon2 from the previous one, all in
     /// degrees.
     /// </summary>
     [NonSerialized]
     public float lat1;
     [NonSerialized]
     public float lat2;
     [NonSerialized]
     public float lon1;
     [NonSerialized]
     public float lon2;
     /// <summary>
     /// q1 and q2 are the two latitudes in radians; deltaQ and deltaL are the latitude and
     /// longitude differences in radians.
     /// </summary>
     [NonSerialized]
     public float q1;
     [NonSerialized]
     public float q2;
     [NonSerialized]
     public float deltaQ;
     [NonSerialized]
     public float deltaL;
     /// <summary>
     /// a and c are the haversine intermediates. d is the speed between the last two fixes in the
     /// selected unit, before smoothing.
     /// </summary>
     [NonSerialized]
     public float a;
     [NonSerialized]
     public float c;
     [NonSerialized]
     public float d;
     /// <summary>
     /// True only if Start saw the location service finish initializing without failing inside its
     /// wait. Until then FixedUpdate skips the compass, speed and altitude.
     /// </summary>
     [NonSerialized]
     public bool GPS;
     /// <summary>
     /// 0 selects the magnetic heading and 1 the true heading. It is saved under "Heading" with a
     /// default of 1, and tapping the compass toggles it.
     /// </summary>
     [NonSerialized]
     public int headType;
     /// <summary>
     /// Index of the language block used in words, days and months; saved under "lang".
     /// </summary>
     [NonSerialized]
     public int language;
     /// <summary>
     /// Number of language blocks in words, derived in Start from the number of language holders.
     /// </summary>
     private int langCount;
     /// <summary>
     /// One block per language, each in the same order. Entry i of a block goes to
     /// languageTextHolder[i], and the entry at offset languageTextHolder.Length is the web prompt,
     /// which is put into holder 0.
     /// </summary>
     private string[] words = new string[]{"Wyjść?", "Tak", "Nie", "Ustawienia", "PL", "Prawo - start/stop\nLewo - reset", "Zmień\njednostke", "Dotknij,\naby wyrównać", "Otworzyć stronę?", "Exit?", "Yes", "No", "Settings", "EN", "Right - start/stop\nLeft - reset", "Change\nunit", "Tap to\nalign", "Open webpage?", "Sortie ?", "Oui", "Non", "Paramètres", "FR", "Droite - start/stop\nGauche - réinitialiser", "Changement\nd\'unité", "Tapez pour\naligner", "Ouvrez la page?", "Sair?", "Sim", "Não", "Configurações", "PT", "Direita - start/stop\nEsquerda - redefinir", "Mudar\nunidades", "Toque para\nalinhe", "Abra a página?", "Выход?", "Да", "Нет", "Настройки", "RU", "вправо - start/stop\nвлево - сброс", "единица\nизменить", "коснитесь для\nвыровнять", "Откройте страницу?", "종료?", "예", "아니오", "설정", "KR", "우측으로 - 시작/중지\n왼쪽으로 - 리셋", "변경 유닛", "레벨누릅니다", "페이지를 엽니 다?"};
     /// <summary>
     /// Twelve names per language, read at month - 1 + 12 * language.
     /// </summary>
     private string[] months = new string[]{"stycz", "luty", "mar", "kwiec", "maj", "czerw", "lip", "sierp", "wrzes", "paźdz", "listop", "grudz", "Jan", "Feb", "Mar", "Apr", "May", "June", "July", "Aug", "Sept", "Oct", "Nov", "Dec", "janv", "févr", "mars", "avril", "mai", "juin", "juil", "août", "sept", "oct", "nov", "déc", "jan", "fev", "março", "abril", "maio", "junho", "julho", "agosto", "set", "out", "nov", "dez", "январь", "февраль", "март", "апрель", "май", "июнь", "июль", "август", "сентябрь", "октябрь", "ноябрь", "декабрь", " 1 월", " 2 월", " 3 월", " 4 월", " 5 월", " 6 월", " 7 월", " 8 월", " 9 월", " 10 월", " 11 월", " 12 월"};
     /// <summary>
     /// Seven names per language, beginning with Sunday to match DayOfWeek, read at day + 7 *
     /// language.
     /// </summary>
     private string[] days = new string[]{"niedziela", "poniedziałek", "wtorek", "środa", "czwartek", "piątek", "sobota", "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "dimanche", "lundi", "mardi", "mercredi", "jeudi", "vendredi", "samedi", "Domingo", "Segunda", "Terça", "Quarta", "Quinta", "Sexta-Feira", "Sábado", "Воскресенье", "Понедельник", "Вторник", "Среда", "Четверг", "Пятница", "Суббота", "일", "월", "화", "수", "목", "금", "토"};
     /// <summary>
     /// Holder 0 also shows the confirm panel's prompt, so the quit and web prompts overwrite its
     /// text.
     /// </summary>
     public TextMesh[] languageTextHolder;
     /// <summary>
     /// Open-overlay flags. Many taps and keys check them before acting, so dashboard gestures are
     /// ignored while a panel is up.
     /// </summary>
     private bool help;
     /// <summary>
     /// Set when the logo opened the confirm panel. Tak then opens the web page before quitting,
     /// and every path that closes the panel clears it.
     /// </summary>
     private bool web;
     private bool menu;
     private bool confirm;
     private bool picker;
     /// <summary>
     /// Wall-clock moment the app went to the background while the stopwatch was running.
     /// </summary>
     private DateTime timePaused;
     /// <summary>
     /// Fractional seconds accumulated in FixedUpdate toward the next stopwatch tick.
     /// </summary>
     private float stoperTime;

     /// <summary>
     /// Seconds since the last new fix. It divides the distance to give speed and is reset to 0 on
     /// each new fix.
     /// </summary>
     [NonSerialized]
     public float deltaTime;
     /// <summary>
     /// Stays true until the first FixedUpdate with GPS. That step plays the compass and altimeter
     /// entry animations and does not compute a speed.
     /// </summary>
     [NonSerialized]
     public bool first = true;
     /// <summary>
     /// Smoothed speed from the previous step, used as the starting point of each blend.
     /// </summary>
     [NonSerialized]
     public float prevSpeed;
     /// <summary>
     /// Smoothed speed shown in TextHolder[2].
     /// </summary>
     [NonSerialized]
     public float calculateAvgSpeed;
     /// <summary>
     /// prevAlt is the displayed altitude easing toward currAlt, which is the altitude of the
     /// latest fix in metres.
     /// </summary>
     [NonSerialized]
     public float prevAlt;
     [NonSerialized]
     public float currAlt;
     /// <summary>
     /// Holds d from the previous fix.
     /// </summary>
     private float lastD;

    /// <summary>
    /// Runs as a coroutine so it can wait for the location service. Everything before the wait loop
    /// runs in the first frame.
    /// </summary>
    public virtual IEnumerator Start()
    {
          // Each language block has one entry per language holder plus one prompt entry. For
          // example, 54 words with 8 holders gives 54 / 9 = 6 languages.
          this.langCount = this.words.Length / (this.languageTextHolder.Length + 1);
          this.adjustBend = PlayerPrefs.GetFloat("adjustBend", 0f);
          this.siActual = PlayerPrefs.GetInt("SI", 2);
          // siArr at siActual gives the unit name and siActual + 1 its factor; the default 2 reads
          // "km/h" and 3.6.
          this.TextHolder[1].text = (string)this.siArr[this.siActual];
         this.s1 = Convert.ToSingle(this.siArr[this.siActual + 1]);
          this.headType = PlayerPrefs.GetInt("Heading", 1);
          if (this.headType == 0)
          {
               this.TextHolder[5].text = "S\nMagnetic";
          }
          else
          {
               this.TextHolder[5].text = "S\nGeo";
          }
          // Maps the system language to a block index, and any language not listed gets block 1.
          // The result is only the default used when no "lang" preference is stored.
          int defaultLanguage = default(int);
          if (Application.systemLanguage.ToString() == "Polish")
          {
               defaultLanguage = 0;
          }
          else if (Application.systemLanguage.ToString() == "French")
          {
               defaultLanguage = 2;
          }
          else if (Application.systemLanguage.ToString() == "Portuguese")
          {
               defaultLanguage = 3;
          }
          else if (Application.systemLanguage.ToString() == "Russian")
          {
               defaultLanguage = 4;
          }
          else if (Application.systemLanguage.ToString() == "Korean")
          {
               defaultLanguage = 5;
          }
          else
          {
               defaultLanguage = 1;
          }
          this.language = PlayerPrefs.GetInt("lang", defaultLanguage);
         
          // Fills each holder from the current block. The block starts at words-per-language times
          // language, for example 9 * 2 = 18 for block 2.
          for (int i = 0; i < languageTextHolder.Length; i++)
          {
               this.languageTextHolder[i].text = this.words[i + (this.words.Length / this.langCount) * this.language];
          }
          if (SystemInfo.supportsAccelerometer)
          {
               this.Bend = GameObject.Find("Bend Pivot");
               GameObject bendAngle = GameObject.Find("Bend Angle");
               // Starts the angle readout at zero scale so the elastic ScaleTo grows it in after
               // the 3 s delay.
               bendAngle.transform.localScale = Vector3.zero;
               iTween.ScaleTo(bendAngle, (new Hashtable()
               {
                    {"x", 0.15f},
                    {"y", 0.15f},
                    {"z", 0.15f},
                    {"time", 2},
                    {"delay", 3},
                    {"easeType", "easeOutElastic"}
               }));
               this.TextHolder[3].text = "0°";
          }
          this.Compass = GameObject.Find("Compass Pivot");
          this.compassParent = GameObject.Find("Compass");
          // The compass and altimeter start at zero scale and stay hidden until FixedUpdate scales
          // them in on its first GPS step.
          this.compassParent.transform.localScale = Vector3.zero;
          this.altimeter = GameObject.Find("AltimeterBG");
          this.altimeter.transform.localScale = Vector3.zero;
          this.Confirm = GameObject.Find("BG Cube");
          // Parks the confirm panel off screen at y -2.9. Update moves it to y 0.88 to show it and
          // back to -2.9 to hide it.
          this.Confirm.transform.position = new Vector3(-0.09f, -2.9f, -1.16f);
          this.hudsPivot = GameObject.Find("Land");
          // A stored 0 becomes 1, so only 1 and -1 reach the branches below.
          this.hudsX = PlayerPrefs.GetInt("hudsX", 1);
          if (this.hudsX == 0)
          {
               this.hudsX = 1;
          }
          int hudsDirection = this.hudsX;
          // Animates the HUD to normal (1) or mirrored (-1) x scale and shows or hides the hudHide
          // renderers to match.
          if (hudsDirection == 1)
          {
               Hashtable hudsArgs = new Hashtable();
               hudsArgs.Add("scale", new Vector3(1, 1, 1));
               hudsArgs.Add("time", 2);
               hudsArgs.Add("easeType", "easeOutQuart");
               iTween.ScaleTo(this.hudsPivot, hudsArgs);
               for (int j = 0; j < hudHide.Length; j++)
               {
                    hudHide[j].enabled = true;
               }
          }
          else if (hudsDirection == -1)
          {
               Hashtable hudsArgs = new Hashtable();
               hudsArgs.Add("scale", new Vector3(-1, 1, 1));
               hudsArgs.Add("time", 2);
               hudsArgs.Add("easeType", "easeOutQuart");
               iTween.ScaleTo(this.hudsPivot, hudsArgs);
               for (int k = 0; k < hudHide.Length; k++)
               {
                    hudHide[k].enabled = false;
               }
          }
          // Puts the HUD far out on z so MoveTo slides it to the origin over 2 s.
          this.hudsPivot.transform.position = new Vector3(0, 0, 130);
          Hashtable slideArgs = new Hashtable();
          slideArgs.Add("position", new Vector3(0, 0, 0));
          slideArgs.Add("time", 2);
          slideArgs.Add("easeType", "easeOutQuart");
          iTween.MoveTo(this.hudsPivot, slideArgs);
          this.Menu = GameObject.Find("Menu Cube");
          // Parks the menu at y 6.1 and the picker at y 5.5. Update uses the same positions to
          // hide them again, so the two places must stay in step.
          this.Menu.transform.position = new Vector3(-0.09f, 6.1f, -1.16f);
          this.Picker = GameObject.Find("Picker Pivot");
          this.Picker.transform.position = new Vector3(1, 5.5f, -4);
          Input.gyro.updateInterval = 1f;
          // Location starts only if the user enabled it and the device supports it; otherwise GPS
          // stays false and FixedUpdate skips all GPS display.
          if (Input.location.isEnabledByUser && SystemInfo.supportsLocationService)
          {
               Input.compass.enabled = true;
               // Requests 5 m accuracy and updates after 5 m of movement.
               Input.location.Start(5, 5);
               // Polls once a second for up to 20 s while the service is still initializing.
               int remainingWait = 20;
               while (Input.location.status == LocationServiceStatus.Initializing && remainingWait > 0)
               {
                    yield return new WaitForSeconds(1f);
                    remainingWait--;
               }
               // GPS stays false if the wait ran out or the service failed. Any other status after
               // initialization sets GPS to true.
               if (remainingWait < 1)
               {
                    this.GPS = false;
               }
               else if (Input.location.status == LocationServiceStatus.Failed)
               {
                    this.GPS = false;
               }
               else
               {
                    this.GPS = true;
               }
          }
     }
     /// <summary>
     /// On Android each frame handles keys and one-finger touches; after that, on every platform,
     /// it redraws the date and clock in TextHolder[8].
     /// </summary>
     public virtual void Update()
     {
          if (Application.platform == RuntimePlatform.Android)
          {
               // The back key closes the topmost open layer in the order help, menu, picker. With
               // none of those open, it toggles the quit confirmation.
               if (Input.GetKeyDown(KeyCode.Escape))
               {
                    if (this.help)
                    {
                         this.help = false;
                         this.helpPlane.SetActive(false);
                    }
                    else
                    {
                         if (this.menu)
                         {
                              // Hides the menu by moving it back to its parked y of 6.1.
                              Hashtable menuArgs = new Hashtable();
                              menuArgs.Add("x", -0.09f);
                              menuArgs.Add("y", 6.1f);
                              menuArgs.Add("z", -1.16f);
                              menuArgs.Add("time", 1.1f);
                              menuArgs.Add("easeType", "easeOutExpo");
                              iTween.MoveTo(this.Menu, menuArgs);
                              this.menu = false;
                         }
                         else
                         {
                              if (this.picker)
                              {
                                   Hashtable pickerArgs = new Hashtable();
                                   pickerArgs.Add("position", new Vector3(1, 5.5f, -4));
                                   pickerArgs.Add("time", 0.5f);
                                   pickerArgs.Add("easeType", "easeOutExpo");
                                   iTween.MoveTo(this.Picker, pickerArgs);
                                   this.picker = false;
                              }
                              else
                              {
                                   // Shows the quit prompt, with holder 0 set to the first word of
                                   // the language block. For example, language 1 with nine words
                                   // per block reads index 9.
                                   if (!this.confirm)
                                   {
                                        this.languageTextHolder[0].text = this.words[this.words.Length / this.langCount * this.language];
                                        this.confirm = true;
                                        Hashtable confirmArgs = new Hashtable();
                                        confirmArgs.Add("x", -0.09f);
                                        confirmArgs.Add("y", 0.88f);
                                        confirmArgs.Add("z", -1.16f);
                                        confirmArgs.Add("time", 2);
                                        confirmArgs.Add("easeType", "easeOutElastic");
                                        iTween.MoveTo(this.Confirm, confirmArgs);
                                   }
                                   else
                                   {
                                        // A second back press hides the prompt and clears web, so
                                        // a later Tak only quits.
                                        if (this.confirm)
                                        {
                                             this.confirm = false;
                                             Hashtable confirmArgs = new Hashtable();
                                             confirmArgs.Add("x", -0.09f);
                                             confirmArgs.Add("y", -2.9f);
                                             confirmArgs.Add("z", -1.16f);
                                             confirmArgs.Add("time", 1);
                                             confirmArgs.Add("easeType", "easeOutExpo");
                                             iTween.MoveTo(this.Confirm, confirmArgs);
                                             this.web = false;
                                        }
                                   }
                              }
                         }
                    }
               }
               // The menu key toggles the menu only while no confirm, picker or help is open. The
               // menu shows at y 0.88 and hides at y 6.1.
               if (Input.GetKeyDown(KeyCode.Menu) && !this.confirm && !this.picker && !this.help)
               {
                    if (this.menu)
                    {
                         Hashtable menuArgs = new Hashtable();
                         menuArgs.Add("x", -0.09f);
                         menuArgs.Add("y", 6.1f);
                         menuArgs.Add("z", -1.16f);
                         menuArgs.Add("time", 1.1f);
                         menuArgs.Add("easeType", "easeOutExpo");
                         iTween.MoveTo(this.Menu, menuArgs);
                    }
                    else
                    {
                         Hashtable menuArgs = new Hashtable();
                         menuArgs.Add("x", -0.09f);
                         menuArgs.Add("y", 0.88f);
                         menuArgs.Add("z", -1.16f);
                         menuArgs.Add("time", 2);
                         menuArgs.Add("easeType", "easeOutElastic");
                         iTween.MoveTo(this.Menu, menuArgs);
                    }
                    this.menu = !this.menu;
               }
               // A single touch is raycast from the main camera, and the name of the hit collider
               // selects the action.
               if (Input.touchCount == 1)
               {
                    RaycastHit raycastHit = default(RaycastHit);
                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                    // deltaPosition is the finger's movement since the last frame in pixels. A
                    // swipe counts once it passes 5 in a single frame.
                    Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
                    if (Physics.Raycast(ray, out raycastHit))
                    {
                         // Swipes act only when no panel is open, and at most once per touch
                         // because of done.
                         if (Input.GetTouch(0).phase == TouchPhase.Moved && !this.done && !this.picker && !this.confirm && !this.menu && !this.help)
                         {
                              if (raycastHit.collider.name == "Stoper" || raycastHit.collider.name == "StoperHUD")
                              {
                                   // A right swipe toggles start. The count is kept, so it resumes
                                   // where it stopped.
                                   if (deltaPosition.x > 5f)
                                   {
                                        this.start = !this.start;
                                        this.done = true;
                                   }
                                   // A left swipe stops and zeros everything, including
                                   // stoperTime, so after the next start the first tick comes a
                                   // full second later.
                                   if (deltaPosition.x < -5f)
                                   {
                                        this.start = false;
                                        this.day = 0;
                                        this.hour = 0;
                                        this.minute = 0;
                                        this.second = 0;
                                        this.stoperTime = 0f;
                                        this.Dday = String.Empty;
                                        this.Dhour = String.Empty;
                                        this.Dminute = String.Empty;
                                        this.Dsecond = String.Empty;
                                        this.TextHolder[0].text = "00:00:00:00";
                                        this.done = true;
                                   }
                              }
                              // A vertical swipe over the unit, speed or altitude HUD moves
                              // siActual by one pair, updates s1 and saves the choice. For
                              // example, up from 6 gives 8, which is past 7 and wraps to 0 (m/s).
                              if (raycastHit.collider.name == "SI" || raycastHit.collider.name == "spdHUD" || raycastHit.collider.name == "altHUD")
                              {
                                   if (deltaPosition.y > 5f)
                                   {
                                        this.siActual += 2;
                                        if (this.siActual > 7)
                                        {
                                             this.siActual = 0;
                                        }
                                        this.TextHolder[1].text = (string)this.siArr[this.siActual];
                                        this.s1 = Convert.ToSingle(this.siArr[this.siActual + 1]);
                                        PlayerPrefs.SetInt("SI", this.siActual);
                                        PlayerPrefs.Save();
                                        this.done = true;
                                   }
                                   else
                                   {
                                        // A downward swipe steps back one pair; below 0 it wraps
                                        // to 6 (mph).
                                        if (deltaPosition.y < -5f)
                                        {
                                             this.siActual -= 2;
                                             if (this.siActual < 0)
                                             {
                                                  this.siActual = 6;
                                             }
                                             this.TextHolder[1].text = (string)this.siArr[this.siActual];
                                             this.s1 = Convert.ToSingle(this.siArr[this.siActual + 1]);
                                             PlayerPrefs.SetInt("SI", this.siActual);
                                             PlayerPrefs.Save();
                                             this.done = true;
                                        }
                                   }
                              }
                         }
                         // Taps act on the first frame of a touch.
                         if (Input.GetTouch(0).phase == TouchPhase.Began && !this.done)
                         {
                              // Opt toggles the menu unless the confirm panel or the picker is
                              // open.
                              if (raycastHit.collider.name == "Opt" && !this.confirm && !this.picker)
                              {
                                   if (this.menu)
                                   {
                                        Hashtable menuArgs = new Hashtable();
                                        menuArgs.Add("x", -0.09f);
                                        menuArgs.Add("y", 6.1f);
                                        menuArgs.Add("z", -1.16f);
                                        menuArgs.Add("time", 1.1f);
                                        menuArgs.Add("easeType", "easeOutExpo");
                                        iTween.MoveTo(this.Menu, menuArgs);
                                   }
                                   else
                                   {
                                        Hashtable menuArgs = new Hashtable();
                                        menuArgs.Add("x", -0.09f);
                                        menuArgs.Add("y", 0.88f);
                                        menuArgs.Add("z", -1.16f);
                                        menuArgs.Add("time", 2);
                                        menuArgs.Add("easeType", "easeOutElastic");
                                        iTween.MoveTo(this.Menu, menuArgs);
                                   }
                                   this.menu = !this.menu;
                              }
                              if (raycastHit.collider.name == "Bend Angle" && !this.picker && !this.confirm && !this.menu)
                              {
                                   // Records the current tilt as zero, and FixedUpdate subtracts
                                   // it from acceleration.x * 90.
                                   this.adjustBend = Input.acceleration.x * 90f;
                                   PlayerPrefs.SetFloat("adjustBend", Input.acceleration.x * 90f);
                                   PlayerPrefs.Save();
                              }
                              // Tak confirms. If the prompt came from the logo it opens the web
                              // page first, then it stops location and quits.
                              if (raycastHit.collider.name == "Tak Cube")
                              {
                                   if (this.web)
                                   {
                                        Application.OpenURL("https://developer.example/posts");
                                   }
                                   Input.location.Stop();
                                   Application.Quit();
                              }
                              else
                              {
                                   // Nie hides the prompt and clears web.
                                   if (raycastHit.collider.name == "Nie Cube")
                                   {
                                        Hashtable confirmArgs = new Hashtable();
                                        confirmArgs.Add("x", -0.09f);
                                        confirmArgs.Add("y", -2.9f);
                                        confirmArgs.Add("z", -1.16f);
                                        confirmArgs.Add("time", 1);
                                        confirmArgs.Add("easeType", "easeOutExpo");
                                        iTween.MoveTo(this.Confirm, confirmArgs);
                                        this.confirm = false;
                                        if (this.web)
                                        {
                                             this.web = false;
                                        }
                                   }
                                   else
                                   {
                                        if (raycastHit.collider.name == "Jezyk Cube")
                                        {
                                             // Advances the language and wraps after the last
                                             // block; with 6 blocks, 5 goes to 0. All holders are
                                             // then rewritten from the new block.
                                             if (this.language >= this.langCount - 1)
                                             {
                                                  this.language = 0;
                                             }
                                             else
                                             {
                                                  this.language++;
                                             }
                                             PlayerPrefs.SetInt("lang", this.language);
                                             PlayerPrefs.Save();
                                             for (int i = 0; i < languageTextHolder.Length; i++)
                                             {
                                                  this.languageTextHolder[i].text = this.words[i + (this.words.Length / this.langCount) * this.language];
                                             }
                                        }
                                        else
                                        {
                                             if (raycastHit.collider.name == "LogoSmall" && !this.menu && !this.confirm && !this.picker)
                                             {
                                                  this.web = true;
                                                  this.confirm = true;
                                                  // The web prompt is the entry at offset
                                                  // languageTextHolder.Length inside the current
                                                  // block.
                                                  this.languageTextHolder[0].text = this.words[this.languageTextHolder.Length + (this.words.Length / this.langCount) * this.language];
                                                  Hashtable confirmArgs = new Hashtable();
                                                  confirmArgs.Add("x", -0.09f);
                                                  confirmArgs.Add("y", 0.88f);
                                                  confirmArgs.Add("z", -1.16f);
                                                  confirmArgs.Add("time", 2);
                                                  confirmArgs.Add("easeType", "easeOutElastic");
                                                  iTween.MoveTo(this.Confirm, confirmArgs);
                                             }
                                             else
                                             {
                                                  if (raycastHit.collider.name == "HUD Cube")
                                                  {
                                                       // Flips the HUD at once, with no animation, between
                                                       // normal and mirrored. It also switches the hudHide
                                                       // renderers and saves the new hudsX.
                                                       int hudsDirection = this.hudsX;
                                                       if (hudsDirection == -1)
                                                       {
                                                            this.hudsPivot.transform.localScale = new Vector3(1, 1, 1);
                                                            for (int j = 0; j < hudHide.Length; j++)
                                                            {
                                                                 this.hudHide[j].enabled = true;
                                                                 this.hudsX = 1;
                                                                 PlayerPrefs.SetInt("hudsX", this.hudsX);
                                                                 PlayerPrefs.Save();
                                                            }
                                                       }
                                                       else
                                                       {
                                                            if (hudsDirection == 1)
                                                            {
                                                                 this.hudsPivot.transform.localScale = new Vector3(-1, 1, 1);
                                                                 for (int k = 0; k < hudHide.Length; k++)
                                                                 {
                                                                      this.hudHide[k].enabled = false;
                                                                      this.hudsX = -1;
                                                                      PlayerPrefs.SetInt("hudsX", this.hudsX);
                                                                      PlayerPrefs.Save();
                                                                 }
                                                            }
                                                       }
                                                  }
                                                  else
                                                  {
                                                       if (raycastHit.collider.name == "Compass" && !this.picker && !this.confirm && !this.menu && !this.help)
                                                       {
                                                            // Toggles between true and magnetic heading and
                                                            // updates the label in TextHolder[5].
                                                            if (this.headType == 1)
                                                            {
                                                                 this.headType = 0;
                                                                 PlayerPrefs.SetInt("Heading", 0);
                                                                 PlayerPrefs.Save();
                                                                 this.TextHolder[5].text = "S\nMagnetic";
                                                            }
                                                            else
                                                            {
                                                                 this.headType = 1;
                                                                 PlayerPrefs.SetInt("Heading", 1);
                                                                 PlayerPrefs.Save();
                                                                 this.TextHolder[5].text = "S\nGeo";
                                                            }
                                                       }
                                                       else
                                                       {
                                                            // Tapping the help plane closes it.
                                                            if (raycastHit.collider.name == "Help")
                                                            {
                                                                 this.help = false;
                                                                 this.helpPlane.SetActive(false);
                                                            }
                                                            else
                                                            {
                                                                 // Tapping the altimeter steps the unit forward, the
                                                                 // same as an upward swipe.
                                                                 if (raycastHit.collider.name == "AltimeterBG")
                                                                 {
                                                                      this.siActual += 2;
                                                                      if (this.siActual > 7)
                                                                      {
                                                                           this.siActual = 0;
                                                                      }
                                                                      this.TextHolder[1].text = (string)this.siArr[this.siActual];
                                                                      this.s1 = Convert.ToSingle(this.siArr[this.siActual + 1]);
                                                                      PlayerPrefs.SetInt("SI", this.siActual);
                                                                      PlayerPrefs.Save();
                                                                 }
                                                                 else
                                                                 {
                                                                      // Info opens help only when no other panel is open.
                                                                      if (raycastHit.collider.name == "Info" && !this.picker && !this.confirm && !this.menu && !this.help)
                                                                      {
                                                                           this.helpPlane.SetActive(true);
                                                                           this.help = true;
                                                                      }
                                                                      else
                                                                      {
                                                                           // Hides the menu and drops the picker to y 3.2, so
                                                                           // the picker replaces the menu.
                                                                           if (raycastHit.collider.name == "Color Cube")
                                                                           {
                                                                                Hashtable menuArgs = new Hashtable();
                                                                                menuArgs.Add("x", -0.09f);
                                                                                menuArgs.Add("y", 6.1f);
                                                                                menuArgs.Add("z", -1.16f);
                                                                                menuArgs.Add("time", 1.1f);
                                                                                menuArgs.Add("easeType", "easeOutExpo");
                                                                                iTween.MoveTo(this.Menu, menuArgs);
                                                                                Hashtable pickerArgs = new Hashtable();
                                                                                pickerArgs.Add("position", new Vector3(1, 3.2f, -4));
                                                                                pickerArgs.Add("time", 2);
                                                                                pickerArgs.Add("easeType", "easeOutElastic");
                                                                                iTween.MoveTo(this.Picker, pickerArgs);
                                                                                this.picker = true;
                                                                                this.menu = false;
                                                                           }
                                                                           else
                                                                           {
                                                                                // Lifts the picker back to its parked y of 5.5.
                                                                                if (raycastHit.collider.name == "OK Cube")
                                                                                {
                                                                                     Hashtable pickerArgs = new Hashtable();
                                                                                     pickerArgs.Add("position", new Vector3(1, 5.5f, -4));
                                                                                     pickerArgs.Add("time", 0.5f);
                                                                                     pickerArgs.Add("easeType", "easeOutExpo");
                                                                                     iTween.MoveTo(this.Picker, pickerArgs);
                                                                                     this.picker = false;
                                                                                }
                                                                           }
                                                                      }
                                                                 }
                                                            }
                                                       }
                                                  }
                                             }
                                        }
                                   }
                              }
                         }
                    }
               }
               // Once every finger is lifted, done clears so the next touch can act.
               if (Input.touchCount < 1)
               {
                    this.done = false;
               }
          }
          string dayName = null;
          string monthName = null;
          object hourText = null;
          object minuteText = null;
          object secondText = null;
          // DayOfWeek puts Sunday at 0, which matches the order in each days block.
          int index = (int)DateTime.Now.DayOfWeek;
          int month = DateTime.Now.Month;
          dayName = this.days[index + 7 * this.language];
          monthName = this.months[month - 1 + 12 * this.language];
          // Pads the hour to two digits, so 7 becomes "07"; minutes and seconds below are padded
          // the same way.
          if (DateTime.Now.Hour < 10)
          {
               hourText = "0" + DateTime.Now.Hour;
          }
          else
          {
               hourText = DateTime.Now.Hour;
          }
          if (DateTime.Now.Minute < 10)
          {
               minuteText = "0" + DateTime.Now.Minute;
          }
          else
          {
               minuteText = string.Empty + DateTime.Now.Minute;
          }
          if (DateTime.Now.Second < 10)
          {
               secondText = "0" + DateTime.Now.Second;
          }
          else
          {
               secondText = string.Empty + DateTime.Now.Second;
          }
          // Block 5 puts the time first, then year, month, day and day name. The other blocks use
          // day name and time, then day, month and year.
          if (this.language != 5)
          {
               // The minute–second separator is a colon on even seconds and a space on odd ones,
               // so it blinks: 09:05:08, then 09:05 09.
               if (DateTime.Now.Second % 2 == 0)
               {
                    this.TextHolder[8].text = string.Empty + dayName + ", " + hourText + ":" + minuteText + ":" + secondText + "\n" + DateTime.Now.Day + " " + monthName + " " + DateTime.Now.Year;
               }
               else
               {
                    this.TextHolder[8].text = string.Empty + dayName + ", " + hourText + ":" + minuteText + " " + secondText + "\n" + DateTime.Now.Day + " " + monthName + " " + DateTime.Now.Year;
               }
          }
          else
          {
               if (DateTime.Now.Second % 2 == 0)
               {
                    this.TextHolder[8].text = string.Empty + hourText + ":" + minuteText + ":" + secondText + "\n" + DateTime.Now.Year + " " + monthName + " " + DateTime.Now.Day + " " + dayName;
               }
               else
               {
                    this.TextHolder[8].text = string.Empty + hourText + ":" + minuteText + " " + secondText + "\n" + DateTime.Now.Year + " " + monthName + " " + DateTime.Now.Day + " " + dayName;
               }
          }
     }
     /// <summary>
     /// Unity calls this with true when the app goes to the background and false when it returns.
     /// While the stopwatch runs, it stores the moment of leaving and adds the elapsed wall time on
     /// return.
     /// </summary>
     public virtual void OnApplicationPause(bool paused)
     {
          if (paused && this.start)
          {
               this.timePaused = DateTime.Now;
          }
          else if (this.start)
          {
               // For example, a count of 0:0:5:30 and 90 s away gives 0:0:7:00. The text catches
               // up at the next stoper tick.
               TimeSpan count = new TimeSpan(this.day, this.hour, this.minute, this.second) + (DateTime.Now - this.timePaused);
               this.day = count.Days;
               this.hour = count.Hours;
               this.minute = count.Minutes;
               this.second = count.Seconds;
          }
     }
     /// <summary>
     /// Runs on the fixed step, so Time.deltaTime here is the fixed step length.
     /// </summary>
     public virtual void FixedUpdate()
     {
          if (SystemInfo.supportsAccelerometer)
          {
               // Eases the dial toward the tilt minus the saved offset, with a blend factor of
               // twice the step per call.
               Bend.transform.localEulerAngles = new Vector3(0, Mathf.LerpAngle(this.Bend.transform.localEulerAngles.y, Input.acceleration.x * 90 - this.adjustBend, Time.deltaTime * 2), 0);
               // localEulerAngles reports 0 to 360, so angles past 180 are shown as their distance
               // from 360; for example, 350 shows 10°.
               if (this.Bend.transform.localEulerAngles.y <= 180)
               {
                    this.TextHolder[3].text = Mathf.Round(this.Bend.transform.localEulerAngles.y) + "°";
               }
               else
               {
                    if (this.Bend.transform.localEulerAngles.y > 180)
                    {
                         this.TextHolder[3].text = (360 - Mathf.Round(this.Bend.transform.localEulerAngles.y)) + "°";
                    }
               }
          }
          // While running, the fixed steps add up in stoperTime, and each whole second starts one
          // stoper call, which advances the count by one.
          if (this.start && (this.stoperTime += Time.deltaTime) >= 1f)
          {
               this.stoperTime -= 1f;
               StartCoroutine(this.stoper());
          }
          // Adds each step to the time since the last fix; a new fix resets it.
          this.deltaTime += Time.deltaTime;
          if (this.GPS && SystemInfo.supportsLocationService)
          {
               // On the first GPS step, scales in the compass after 1 s and the altimeter after 2
               // s.
               if (this.first)
               {
                    Input.compass.enabled = true;
                    iTween.ScaleTo(this.compassParent, (new Hashtable()
                    {
                         {"x", 0.18f},
                         {"y", 0.18f},
                         {"z", 0.18f},
                         {"time", 2},
                         {"delay", 1},
                         {"easeType", "easeOutElastic"}
                    }));
                    iTween.ScaleTo(this.altimeter, (new Hashtable()
                    {
                         {"scale", new Vector3(0.1f, 0.1f, 0.11f)},
                         {"time", 2},
                         {"delay", 2},
                         {"easeType", "easeOutElastic"}
                    }));
               }
               // heading stays 0 if headType is neither 0 nor 1.
               float heading = 0f;
               if (this.headType == 0)
               {
                    heading = Input.compass.magneticHeading;
               }
               else
               {
                    if (this.headType == 1)
                    {
                         heading = Input.compass.trueHeading;
                    }
               }
               this.Compass.transform.localEulerAngles = new Vector3(0, Mathf.LerpAngle(this.Compass.transform.localEulerAngles.y, heading, Time.deltaTime * 2), 0);
               // Shows 360 minus the dial angle, so a dial at 90 reads 270°.
               this.TextHolder[4].text = (360 - Mathf.Round(this.Compass.transform.localEulerAngles.y)) + "°";
               // Snapshots the smoothed speed before this step changes it.
               this.prevSpeed = this.calculateAvgSpeed;
               // A new fix is one whose lastData differs from the stored one. The first GPS step
               // takes the else branch instead, because first is still true.
               if (!this.first && !this.currentLi.Equals(Input.location.lastData))
               {
                    this.lastD = this.d;
                    this.lastLi = this.currentLi;
                    this.currentLi = Input.location.lastData;
                    this.lat1 = this.currentLi.latitude;
                    this.lat2 = this.lastLi.latitude;
                    this.lon1 = this.currentLi.longitude;
                    this.lon2 = this.lastLi.longitude;
                    this.currAlt = this.currentLi.altitude;
                    // 0.0174532924 is π/180, which converts degrees to radians.
                    this.q1 = this.lat1 * 0.0174532924f;
                    this.q2 = this.lat2 * 0.0174532924f;
                    this.deltaQ = (this.lat2 - this.lat1) * 0.0174532924f;
                    this.deltaL = (this.lon2 - this.lon1) * 0.0174532924f;
                    this.a = Mathf.Sin(this.deltaQ / 2) * Mathf.Sin(this.deltaQ / 2) + Mathf.Cos(this.q1) * Mathf.Cos(this.q2) * Mathf.Sin(this.deltaL / 2) * Mathf.Sin(this.deltaL / 2);
                    // c is the central angle between the two fixes, in radians.
                    this.c = 2 * Mathf.Atan2(Mathf.Sqrt(this.a), Mathf.Sqrt(1 - this.a));
                    // Haversine central angle times the radius plus the altitude, both in km,
                    // gives the distance between fixes. The * 1000 turns kilometres into metres;
                    // s1 and the seconds since the last fix turn that into speed in the chosen
                    // unit. The cap is 5.5555553 m/s scaled by s1, so with km/h (s1 = 3.6) the
                    // reading never exceeds 20.
                    this.d = Mathf.Clamp((R + this.currAlt / 1000f) * this.c * 1000 * this.s1 / this.deltaTime, 0, 5.5555553f * this.s1);
                    // Restarts the interval timer for the next fix.
                    this.deltaTime = 0;
               }
               else
               {
                    // With no new fix, the speed decays toward zero once more than 2 s have passed
                    // since one; within the first 5 s of level load it is forced to 0. Otherwise
                    // it keeps blending toward d.
                    if ((this.deltaTime > 2 && this.currentLi.Equals(Input.location.lastData)) || (this.currentLi.Equals(Input.location.lastData) && Time.timeSinceLevelLoad < 5))
                    {
                         if (Time.timeSinceLevelLoad < 5)
                         {
                              this.calculateAvgSpeed = 0;
                         }
                         else
                         {
                              // With a 0.02 s step, each call moves 1% of the way to zero.
                              this.calculateAvgSpeed = Mathf.Lerp(this.prevSpeed, 0, Time.deltaTime / 2);
                         }
                    }
                    else
                    {
                         // The blend rate grows with the gap between shown and measured speed,
                         // capped at 10. For example, a 0.02 s step with prev 0 and d 10 gives t =
                         // 0.04, so the shown speed becomes 0.4.
                         if (this.prevSpeed <= this.d)
                         {
                              this.calculateAvgSpeed = Mathf.Lerp(this.prevSpeed, this.d, Time.deltaTime * Mathf.Clamp(this.d - this.prevSpeed, 0, 10) / 5);
                         }
                         else
                         {
                              this.calculateAvgSpeed = Mathf.Lerp(this.prevSpeed, this.d, Time.deltaTime * Mathf.Clamp(this.prevSpeed - this.d, 0, 10) / 5);
                         }
                    }
               }
               // Blends a fraction of the way from the shown altitude toward the last fix's per
               // step, so the display eases in.
               float altitude = this.prevAlt = Mathf.Lerp(this.prevAlt, this.currAlt, Time.deltaTime);
               // Shows the speed rounded to whole units.
               this.TextHolder[2].text = string.Empty + Mathf.Round(this.calculateAvgSpeed);
               // siActual 0 or 2 (m/s, km/h) shows metres; 4 or 6 converts to feet at 3.2808399 ft
               // per metre.
               if (this.siActual < 3)
               {
                    this.TextHolder[6].text = string.Empty + Mathf.Round(altitude);
                    this.TextHolder[7].text = "m";
               }
               else
               {
                    this.TextHolder[6].text = string.Empty + Mathf.Round(altitude * 3.2808399f);
                    this.TextHolder[7].text = "ft";
               }
               // Cleared after the first GPS step, so the entry animations play once and the next
               // step can compute speed.
               this.first = false;
          }
     }
     /// <summary>
     /// Each call adds one second to the count, carries it upward, pads each field and writes
     /// TextHolder[0] as dd:hh:mm:ss. It checks start again, so a call queued just before a stop
     /// does not tick.
     /// </summary>
     public virtual IEnumerator stoper()
     {
          if (this.start)
          {
               this.second++;
               // The carry checks run in order, so 0:23:59:59 plus one second becomes 1:00:00:00
               // and shows "01:00:00:00".
               if (this.second > 59)
               {
                    this.minute++;
                    this.second = 0;
               }
               if (this.minute > 59)
               {
                    this.hour++;
                    this.minute = 0;
               }
               if (this.hour > 23)
               {
                    this.day++;
                    this.hour = 0;
               }
               // A count of 100 days or more shows three digits in the day field.
               if (this.day < 10)
               {
                    this.Dday = "0" + day;
               }
               else
               {
                    if (this.day >= 10)
                    {
                         this.Dday = string.Empty + day;
                    }
               }
               if (this.hour < 10)
               {
                    this.Dhour = "0" + hour;
               }
               else
               {
                    if (this.hour >= 10)
                    {
                         this.Dhour = string.Empty + hour;
                    }
               }
               if (this.minute < 10)
               {
                    this.Dminute = "0" + minute;
               }
               else
               {
                    if (this.minute >= 10)
                    {
                         this.Dminute = string.Empty + minute;
                    }
               }
               if (this.second < 10)
               {
                    this.Dsecond = "0" + second;
               }
               else
               {
                    if (this.second >= 10)
                    {
                         this.Dsecond = string.Empty + second;
                    }
               }
               this.TextHolder[0].text = string.Empty + this.Dday + ":" + this.Dhour + ":" + this.Dminute + ":" + this.Dsecond;
               // The wait comes after the update, so it only delays the end of the coroutine.
               yield return new WaitForSeconds(0.01f);
          }
     }
     /// <summary>
     /// Sets the unit label to km/h, zeros the stopwatch text and keeps the screen awake; -1 is
     /// Unity's SleepTimeout.NeverSleep.
     /// </summary>
     public virtual void Main()
     {
          this.TextHolder[1].text = "km/h";
          this.TextHolder[0].text = "00:00:00:00";
          Screen.sleepTimeout = -1;
     }
}
