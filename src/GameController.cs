/*
 * Runs one parking level. Awake spawns the chosen car at ArabaUretmeNoktasi, builds the checkpoint
 * chain and applies the saved camera and control settings. Start then resets static progress,
 * loads the sound and driving-aid settings and starts the countdown coroutine. Once the countdown
 * sets CarControl.oyunBaslar, Update calls Parking() every frame, which times the run, waits for
 * the car to hold still with all hepsineGirdi flags set, then scores stars and money and saves
 * them. Checkpoint progress arrives through the static hedefScore, which Hedef triggers raise. The
 * public methods are UI buttons that toggle settings, pause, reload scenes or grant money after an
 * ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameController : MonoBehaviour
{
				public Transform[] cars;
				public Transform[] driftCars;
				private Transform driftcar;
				private Transform arabaUretmeNoktasi;

				public GameObject tilt;
				public GameObject button;
				public GameObject steer;
				public GameObject pauseMenu;
				public GameObject gameOverMenu;
				public Image direksiyon;
				/// <summary>
				/// Control mode index: 0 is on-screen buttons, 1 is tilt and 2 is the steering
				/// wheel; OynamaSekli() maps it to the UI and to CarControl.
				/// </summary>
				private int oynamaSekli;
				public Image buttonImage;
				public Image tiltImage;
				public Image steerImage;
				public Image musicChechImage;
				public Image effectChechImage;
				public Color selectColor;
				public Color nonSelectColor;
				public Color careerRedColor;
				private AudioSource gameSound;
				/// <summary>
				/// Read from ObscuredPrefs in Start; for ses, effect, abs and asr a value of 0
				/// means the feature is on and any other value means off.
				/// </summary>
				private int ses;
				private int effect;
				private int abs;
				private int asr;
				public Text reklamGosterText;
				public Text driftScoreText;

				public float timePara;
				public float driftPara;
				public float eklenenDriftPara;
				public float checkPara;

				public Image asrAcikKapali;
				public Image absAcikKapali;

				private GameObject yolGosterici;


				private float raceTime;
				private float raceArabalarFark;

				/// <summary>
				/// Seconds the car has stayed inside the spot with speed between -2 and 2; set back
				/// to 0 as soon as either condition fails.
				/// </summary>
				private float parkGirdiTimer;
				/// <summary>
				/// Starts at the level's levelSaniye value and grows by Time.deltaTime each frame
				/// in Parking(), so it holds that start value plus the elapsed run time.
				/// </summary>
				private float parkKalanTimer;
				public float[] levelSaniye;
				public GameObject parkFinishMenu;
				public Image[] yildiz;
				public Text parkKazanilanPara;
				public Text parkKalanZaman;
				bool oyunAcik;
				private int parkingAcilacakLevel;
				public GameObject[] parkingYesil;
				/// <summary>
				/// Star count per level index, 46 entries for levels 0 to 45; only the current
				/// level's entry is written and saved.
				/// </summary>
				private int[] parkingYildizSayisi = new int[46];
				public Text ucIkiBirGo;
				public AudioSource geriSayim;
				public GameObject trafficAcilis;
				public int[] levelsHedef;
				/// <summary>
				/// Index of the checkpoint to show next; static so Hedef can raise it, and reset to
				/// 1 in Start because statics outlive a scene reload.
				/// </summary>
				public static int hedefScore;
				public float[] levelHedefSure = new float[46];
				public GameObject[] parkingLevelAc;
				public GameObject[] hedefler;
				/// <summary>
				/// Four flags that Parking() sums; the car counts as fully inside the spot only
				/// when all four are 1. Static, so Start zeroes them on each load.
				/// </summary>
				public static int[] hepsineGirdi = new int[4];
				private int kameraNumarasi;
				/// <summary>
				/// Money from the last finish, kept so CarpiMoney can pay it a second time.
				/// </summary>
				private float eklenecekPara;
				public GameObject carpiMoneyButton;
				//FUNCTIONS


				void Awake()
				{

								// Enables the object for the selected level; GameObject.Find only
								// returns active objects, so anything found below has to be active
								// at this point.
								parkingLevelAc[MenuController.parkingLevel].SetActive(true);

								arabaUretmeNoktasi = GameObject.Find("ArabaUretmeNoktasi").transform;
								Instantiate(cars[MenuController.carNumber], arabaUretmeNoktasi.position, arabaUretmeNoktasi.rotation);

								// Index 0 stays empty, 1..N hold Hedef1..HedefN and N+1 holds
								// Parking, where N is levelsHedef for the level; for N = 3 the
								// array has 5 slots and Parking sits at 4.
								hedefler = new GameObject[levelsHedef[MenuController.parkingLevel] + 2];

								// Each checkpoint is found while still active and then hidden,
								// except the first, so only Hedef1 is visible at the start.
								for (int i = 1; i <= levelsHedef[MenuController.parkingLevel]; i++)
								{
												hedefler[i] = GameObject.Find("Hedef" + i.ToString());
												if (i == 1)
												{
																hedefler[i].SetActive(true);
												}
												else
												{
																hedefler[i].SetActive(false);
												}
								}
								// The parking spot stays hidden until Update sees hedefScore reach
								// N+1.
								hedefler[levelsHedef[MenuController.parkingLevel] + 1] = GameObject.Find("Parking");
								hedefler[levelsHedef[MenuController.parkingLevel] + 1].SetActive(false);


								// Camera presets by saved index: 0 gives distance 8 and height 6,
								// 1 gives 9 and 6, 2 gives 7 and 4; any other value leaves the
								// camera as set in the scene. KameraDegis uses the same table.
								kameraNumarasi = ObscuredPrefs.GetInt("KameraDegis");
								if (kameraNumarasi == 1)
								{
												GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().distance = 9f;
												GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().height = 6f;
								}
								else if (kameraNumarasi == 2)
								{
												GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().distance = 7f;
												GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().height = 4f;
								}
								else if (kameraNumarasi == 0)
								{
												GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().distance = 8f;
												GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().height = 6f;
								}

								oynamaSekli = ObscuredPrefs.GetInt("OynamaSekli");
								OynamaSekli();
				}
				void Start()
				{
								// Restores normal time, since pause, game over and finish all
								// leave timeScale at 0 and the value is global, so a reload keeps
								// it.
								Time.timeScale = 1;

								oyunAcik = true;
								
								hepsineGirdi[0] = 0;
								hepsineGirdi[1] = 0;
								hepsineGirdi[2] = 0;
								hepsineGirdi[3] = 0;
								// The car stays locked until GeriSayim sets oyunBaslar at GO, and
								// Update skips Parking() until then.
								GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar = false;

								pauseMenu.SetActive(false);
								ucIkiBirGo.gameObject.SetActive(false);

								ses = ObscuredPrefs.GetInt("Ses");
								effect = ObscuredPrefs.GetInt("Effect");
								abs = ObscuredPrefs.GetInt("Abs");
								asr = ObscuredPrefs.GetInt("Asr");
								hedefScore = 1;

								
								
								parkKalanTimer = levelSaniye[MenuController.parkingLevel];

								reklamGosterText.text = string.Empty;




								// Music is applied only when a Sound object exists in the scene;
								// otherwise gameSound stays null and SesAyari is not called here.
								if (GameObject.Find("Sound") != null)
								{
												gameSound = GameObject.Find("Sound").GetComponent<AudioSource>();
												SesAyari();

								}
								EffectAyari();
								AbsAyariDegis();
								AsrAyariDegis();

								StartCoroutine("GeriSayim");
								// The three green progress indicators start hidden; Parking()
								// lights them one per second of holding still.
								parkingYesil[2].SetActive(false);
								parkingYesil[1].SetActive(false);
								parkingYesil[0].SetActive(false);


				}

				void Update()
				{
								// Nothing advances before the countdown ends, or after a finish or
								// game over clears oyunBaslar.
								if (GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar)
								{
										
												Parking();
												// Shows the checkpoint hedefScore points at; with
												// hedefScore 1, Hedef1 is already active from Awake.
												if (hedefScore > 1)
												{
																hedefler[hedefScore].SetActive(true);
												}
												// Reaching N+1 means every Hedef has been passed;
												// this is the same slot the line above already
												// enables.
												if (hedefScore == (levelsHedef[MenuController.parkingLevel] + 1))
												{

																hedefler[levelsHedef[MenuController.parkingLevel] + 1].SetActive(true);
												}
								}
				}

				/// <summary>
				/// Countdown of about 2.4 seconds of scaled time before GO: 0.1 blank, 0.9 on 3,
				/// 0.7 on 2, 0.7 on 1. The beep plays only when effect is 0. GO stays on screen for
				/// 0.75 seconds after the car is released.
				/// </summary>
				IEnumerator GeriSayim()
				{
								ucIkiBirGo.gameObject.SetActive(true);
								ucIkiBirGo.text = string.Empty;
								yield return new WaitForSeconds(.1f);
								ucIkiBirGo.text = "3";
								if (effect == 0)
								{
												geriSayim.Play();
								}
								yield return new WaitForSeconds(.9f);
								ucIkiBirGo.text = "2";
								yield return new WaitForSeconds(.7f);
								ucIkiBirGo.text = "1";
								yield return new WaitForSeconds(.7f);
								ucIkiBirGo.color = Color.green;
								ucIkiBirGo.text = "GO!";
								GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar = true;
				
				Time.timeScale = 1;
				yield return new WaitForSeconds(.75f);
								ucIkiBirGo.gameObject.SetActive(false);
				}

				/// <summary>
				/// Same countdown used by GameOverDevam, which sets timeScale to 0.01 first;
				/// WaitForSeconds counts scaled time, so 0.009 here lasts about 0.9 real seconds,
				/// matching GeriSayim. At GO time is set back to 1, so the final 0.75 wait runs at
				/// normal speed.
				/// </summary>
				IEnumerator GeriSayimIki()
				{
								ucIkiBirGo.gameObject.SetActive(true);
								ucIkiBirGo.text = string.Empty;
								yield return new WaitForSeconds(.001f);
								ucIkiBirGo.text = "3";
								if (effect == 0)
								{
												geriSayim.Play();
								}
								yield return new WaitForSeconds(.009f);
								ucIkiBirGo.text = "2";
								yield return new WaitForSeconds(.007f);
								ucIkiBirGo.text = "1";
								yield return new WaitForSeconds(.007f);
								ucIkiBirGo.color = Color.green;
								ucIkiBirGo.text = "GO!";
								GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar = true;
				
				Time.timeScale = 1;
				yield return new WaitForSeconds(.75f);
								ucIkiBirGo.gameObject.SetActive(false);
				}


				/// <summary>
				/// ses 0 shows the music check mark and plays gameSound at 0.25 volume; any other
				/// value hides the mark and silences it.
				/// </summary>
				void SesAyari()
				{
								if (ses == 0)
								{

												musicChechImage.enabled = true;
												gameSound.volume = .25f;
								}
								else
								{
												musicChechImage.enabled = false;
												gameSound.volume = 0;
								}
				}

				/// <summary>
				/// Ends the run: shows the game-over menu, mutes all audio through AudioListener,
				/// freezes time and locks the car. GameOverDevam can undo this after an ad.
				/// </summary>
				public void GameOver()
				{

				gameOverMenu.SetActive(true);
				reklamGosterText.text = string.Empty;

								AudioListener.volume = 0;
								Time.timeScale = 0;
								oyunAcik = false;
								GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar = false;
				}

				void Parking()
				{

								if (oyunAcik)
								{
												if (parkKalanTimer >= 0)
												{
																parkKalanTimer += Time.deltaTime;
												}

												// Shows whole seconds, truncated, so 12.7 displays
												// as 12. The label turns red while the value is 5 or
												// less.
												reklamGosterText.text = string.Empty + (int)parkKalanTimer;
												if (parkKalanTimer <= 5)
												{
																reklamGosterText.color = Color.red;
												}
								}
								else
								{
												reklamGosterText.text = string.Empty;

								}


								// Sum of the four hepsineGirdi flags; 4 means all are set.
								int girdiSayisi = hepsineGirdi[0] + hepsineGirdi[1] + hepsineGirdi[2] + hepsineGirdi[3];

								if (parkKalanTimer > 0)
								{

												// The hold timer runs only while all four flags are
												// set and carSpeed lies strictly between -2 and 2;
												// any frame that fails this goes to the else branch
												// and restarts the hold from 0.
												if (girdiSayisi == 4 && GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().carSpeed < 2 &&
												GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().carSpeed > -2)
												{

																parkGirdiTimer += Time.deltaTime;

																// Green indicators light in turn as the hold passes
																// 0, 1 and 2 seconds.
																if (parkGirdiTimer > 0)
																{
																				parkingYesil[0].SetActive(true);
																				if (parkGirdiTimer > 1)
																				{
																								parkingYesil[1].SetActive(true);
																								if (parkGirdiTimer > 2)
																								{
																												parkingYesil[2].SetActive(true);
																								}
																				}
																}

																// After more than 2 seconds held still the level
																// finishes; oyunAcik is cleared and timeScale set to
																// 0 at the end of this block, so the block runs
																// once.
																if (parkGirdiTimer > 2 && oyunAcik)
																{
																				int parkingYildiz = 0;
																				// Difference between the level's target time and the
																				// run timer; it picks stars and money. For example 5
																				// gives 2 stars and 5 × 1250 = 6250, 8 gives 3 stars
																				// and 12000, 2 gives 1 star and 1500, and -2 gives 1
																				// star and 2 × 500 = 1000.
																				float parkKalan = levelHedefSure[MenuController.parkingLevel] - parkKalanTimer;

																				parkFinishMenu.SetActive(true);

																				// Camera follow is stopped so the view holds while
																				// the finish menu is shown.
																				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().enabled = false;

																				// The bands are checked in this order. Values of -4
																				// or below fall through to 0 stars with a flat 1000.
																				if (parkKalan > -4 && parkKalan < 4)
																				{
																								parkingYildiz = 1;
																								if (parkKalan >= 0)
																								{
																												eklenecekPara = parkKalan * 750f;
																								}
																								else
																								{
																												eklenecekPara = Mathf.Abs(parkKalan) * 500;
																								}
																				}
																				else if (parkKalan >= 4 && parkKalan < 6.5f)
																				{
																								parkingYildiz = 2;
																								eklenecekPara = parkKalan * 1250f;
																				}
																				else if (parkKalan >= 6.5f)
																				{
																								parkingYildiz = 3;
																								eklenecekPara = parkKalan * 1500f;
																				}
																				else
																				{
																								parkingYildiz = 0;
																								eklenecekPara = 1000f;
																				}

																				parkKalanZaman.text = string.Empty + (int)parkKalanTimer;
																				parkKazanilanPara.text = string.Empty + (int)eklenecekPara;
																				// The reward goes into the saved ToplamPara total at
																				// once, before any ad doubling.
																				ObscuredPrefs.SetFloat("ToplamPara", ObscuredPrefs.GetFloat("ToplamPara") + eklenecekPara);



																				// Unlocks the next level only when this one is the
																				// highest unlocked and below 45; clearing level 3
																				// with ParkingAc at 3 stores 4, while replaying an
																				// older level changes nothing.
																				if (ObscuredPrefs.GetInt("ParkingAc") <= MenuController.parkingLevel && MenuController.parkingLevel < 45)
																				{
																								ObscuredPrefs.SetInt("ParkingAc", MenuController.parkingLevel  + 1);
																				}

																				AudioListener.volume = 0;

																				// The yildiz images show the earned count from the
																				// left, and the count is stored for saving below.
																				if (parkingYildiz == 3)
																				{
																								yildiz[0].enabled = true;
																								yildiz[1].enabled = true;
																								yildiz[2].enabled = true;

																								parkingYildizSayisi[MenuController.parkingLevel] = 3;
																				}
																				else if (parkingYildiz == 2)
																				{
																								yildiz[0].enabled = true;
																								yildiz[1].enabled = true;
																								yildiz[2].enabled = false;

																								parkingYildizSayisi[MenuController.parkingLevel] = 2;
																				}
																				else if (parkingYildiz == 1)
																				{
																								yildiz[0].enabled = true;
																								yildiz[1].enabled = false;
																								yildiz[2].enabled = false;

																								parkingYildizSayisi[MenuController.parkingLevel] = 1;
																				}
																				else if (parkingYildiz == 0)
																				{
																								yildiz[0].enabled = false;
																								yildiz[1].enabled = false;
																								yildiz[2].enabled = false;

																								parkingYildizSayisi[MenuController.parkingLevel] = 0;

																				}


																				// On the last level, whose index equals
																				// parkingLevelAc.Length - 1, the NextLevel button is
																				// hidden; it must still be active here for
																				// GameObject.Find to locate it.
																				if(parkingLevelAc.Length - 1 == MenuController.parkingLevel)
																				{
																								GameObject.Find("NextLevel").SetActive(false);
																				}

																				// Saved under ParkingYildiz plus the level index,
																				// replacing any earlier count for that level.
																				ObscuredPrefs.SetInt("ParkingYildiz" + MenuController.parkingLevel.ToString() ,parkingYildizSayisi[MenuController.parkingLevel]);

																				oyunAcik = false;
																				GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar = false;
																				Time.timeScale = 0;
																}
												}
												else
												{
																parkGirdiTimer = 0;
																parkingYesil[2].SetActive(false);
																parkingYesil[1].SetActive(false);
																parkingYesil[0].SetActive(false);
												}
								}
				}


				/// <summary>
				/// effect 0 sets the engine, gear, crash, wind and brake sound ranges on the
				/// player's RCCCarControllerV2 and turns up StreetSound; otherwise each of those
				/// pitches and volumes is set to 0 and effectKapali is set.
				/// </summary>
				private void EffectAyari()
				{

								if (effect == 0)
								{
												effectChechImage.enabled = true;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().minEngineSoundPitch = .75f;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxEngineSoundPitch = 1.55f;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().minEngineSoundVolume = .05f;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxEngineSoundVolume = .75f;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxGearShiftingSoundVolume = .3f;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxCrashSoundVolume = .18f;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxWindSoundVolume = .15f;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxBrakeSoundVolume = .2f;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().effectKapali = false;

												GameObject.Find("StreetSound").GetComponent<AudioSource>().volume = .55f;
								}
								else
								{
												effectChechImage.enabled = false;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().minEngineSoundPitch = 0;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxEngineSoundPitch = 0;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().minEngineSoundVolume = 0;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxEngineSoundVolume = 0;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxGearShiftingSoundVolume = 0;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxCrashSoundVolume = 0;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxWindSoundVolume = 0;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxBrakeSoundVolume = 0;
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().effectKapali = true;

												GameObject.Find("StreetSound").GetComponent<AudioSource>().volume = 0;
								}
				}

				/// <summary>
				/// abs 0 enables ABS on the player's car and shows its indicator; any other value
				/// turns both off. AsrAyariDegis does the same for ASR.
				/// </summary>
				private void AbsAyariDegis()
				{
								if (abs == 0)
								{
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().ABS = true;
												absAcikKapali.enabled = true;
								}
								else
								{
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().ABS = false;
												absAcikKapali.enabled = false;
								}
				}

				private void AsrAyariDegis()
				{
								if (asr == 0)
								{
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().ASR = true;
												asrAcikKapali.enabled = true;

								}
								else
								{
												GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().ASR = false;
												asrAcikKapali.enabled = false;
								}
				}

				//BUTTONS
				public void ParkingNext()
				{
								// The static level index survives the reload, so Awake and Start
								// of the new scene set up the next level; audio muted at the
								// finish is restored.
								MenuController.parkingLevel++;
								Application.LoadLevel(Application.loadedLevel);
								AudioListener.volume = 1;
				}


				/// <summary>
				/// Cycles the camera preset 0 → 1 → 2 → 0, saves it, then applies the same distance
				/// and height table as Awake.
				/// </summary>
				public void KameraDegis()
				{
								kameraNumarasi++;

								if (kameraNumarasi == 3)
								{
												kameraNumarasi = 0;
								}

								ObscuredPrefs.SetInt("KameraDegis", kameraNumarasi);

								if (kameraNumarasi == 1)
								{
												GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().distance = 9f;
												GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().height = 6f;
								}
								else if (kameraNumarasi == 2)
								{
												GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().distance = 7f;
												GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().height = 4f;
								}
								else if (kameraNumarasi == 0)
								{
												GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().distance = 8f;
												GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().height = 6f;
								}
				}


				/// <summary>
				/// Shows only the selected control widget and highlights its button: 0 buttons, 1
				/// tilt, 2 steering with the direksiyon image. Other values leave the UI unchanged
				/// but are still passed to CarControl before its OynamaSekli is called.
				/// </summary>
				private void OynamaSekli()
				{

								if (oynamaSekli == 0)
								{
												button.SetActive(true);
												tilt.SetActive(false);
												steer.SetActive(false);
												direksiyon.enabled = false;
												buttonImage.color = selectColor;
												tiltImage.color = nonSelectColor;
												steerImage.color = nonSelectColor;
												oynamaSekli = 0;
								}
								else if (oynamaSekli == 1)
								{
												button.SetActive(false);
												tilt.SetActive(true);
												steer.SetActive(false);
												direksiyon.enabled = false;
												buttonImage.color = nonSelectColor;
												tiltImage.color = selectColor;
												steerImage.color = nonSelectColor;
												oynamaSekli = 1;
								}
								else if (oynamaSekli == 2)
								{
												steer.SetActive(true);
												direksiyon.enabled = true;
												button.SetActive(false);
												tilt.SetActive(false);
												buttonImage.color = nonSelectColor;
												tiltImage.color = nonSelectColor;
												steerImage.color = selectColor;
												oynamaSekli = 2;
								}



								GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oynamaSekli = oynamaSekli;
								GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().OynamaSekli();
				}
				
				/// <summary>
				/// When an ad is ready, pays eklenecekPara a second time so the total earned
				/// doubles; the label shows the doubled amount and the button is hidden, so it
				/// works once per finish.
				/// </summary>
				public void CarpiMoney()
				{
								if(UnityEngine.Advertisements.Advertisement.IsReady())
								{
												UnityEngine.Advertisements.Advertisement.Show();
												parkKazanilanPara.text = string.Empty + (int)(eklenecekPara * 2);
												ObscuredPrefs.SetFloat("ToplamPara", ObscuredPrefs.GetFloat("ToplamPara") + eklenecekPara);
												carpiMoneyButton.SetActive(false);
								}
				}

				/// <summary>
				/// Random.Range with int bounds excludes the upper bound, so the gift is 1001 to
				/// 1999. The money is added in the same call that starts the ad.
				/// </summary>
				public void HediyePara()
				{
								if (UnityEngine.Advertisements.Advertisement.IsReady())
								{
												UnityEngine.Advertisements.Advertisement.Show();
												ObscuredPrefs.SetFloat("ToplamPara", ObscuredPrefs.GetFloat("ToplamPara") + Random.Range(1001, 2000));
								}
				}

				/// <summary>
				/// Pause mutes audio, shows the menu and freezes time; ResumeMenu reverses all
				/// three steps.
				/// </summary>
				public void PauseMenu()
				{
								AudioListener.volume = 0;
								pauseMenu.SetActive(true);
								Time.timeScale = 0;
				}

				/// <summary>
				/// Time and audio are restored before leaving, since both are global and would
				/// carry into scene 0.
				/// </summary>
				public void MainMenu()
				{
								Time.timeScale = 1;
								Application.LoadLevel(0);
								AudioListener.volume = 1;
				}

				public void RestartMenu()
				{
								Time.timeScale = 1;
								Application.LoadLevel(Application.loadedLevel);
								AudioListener.volume = 1;
				}

				public void ResumeMenu()
				{
								Time.timeScale = 1;
								pauseMenu.SetActive(false);
								AudioListener.volume = 1;
				}

				/// <summary>
				/// Continues after game over when an ad is ready. A timer under 1 gets 16 seconds
				/// and the DamageCarImage fill rises by 0.25; an empty fill is reset to 1 with 8
				/// more seconds. Time runs at 0.01 while GeriSayimIki counts down, and that
				/// coroutine restores speed 1 at GO.
				/// </summary>
				public void GameOverDevam()
				{
								if (UnityEngine.Advertisements.Advertisement.IsReady())
								{
												UnityEngine.Advertisements.Advertisement.Show();
												if (parkKalanTimer < 1)
												{
																parkKalanTimer = parkKalanTimer + 16;
																GameObject.Find("DamageCarImage").GetComponent<Image>().fillAmount = GameObject.Find("DamageCarImage").GetComponent<Image>().fillAmount + .25f;
												}
												if (GameObject.Find("DamageCarImage").GetComponent<Image>().fillAmount == 0)
												{
																GameObject.Find("DamageCarImage").GetComponent<Image>().fillAmount = 1;
																parkKalanTimer = parkKalanTimer + 8;
												}
												GameObject.Find("DamageCarImage").GetComponent<Image>().color = Color.green;

												AudioListener.volume = 1;
												Time.timeScale = .01f;
												StartCoroutine("GeriSayimIki");
												GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar = true;
												oyunAcik = true;
												reklamGosterText.color = Color.white;
												gameOverMenu.SetActive(false);
								}
				}

				/// <summary>
				/// Flips ses between 0 and 1, applies it, then saves it; a stored value other than
				/// 0 or 1 is left unchanged. EffectAc, AbsAc and AsrAc follow the same pattern.
				/// </summary>
				public void SesAc()
				{
								if (ses == 0)
								{
												ses = 1;
								}
								else if (ses == 1)
								{
												ses = 0;
								}
								SesAyari();
								ObscuredPrefs.SetInt("Ses", ses);
				}

				public void EffectAc()
				{
								if (effect == 0)
								{
												effect = 1;
								}
								else if (effect == 1)
								{
												effect = 0;
								}
								EffectAyari();
								ObscuredPrefs.SetInt("Effect", effect);
				}

				public void AbsAc()
				{
								if (abs == 0)
								{
												abs = 1;
								}
								else if (abs == 1)
								{
												abs = 0;
								}
								AbsAyariDegis();
								ObscuredPrefs.SetInt("Abs", abs);
				}

				public void AsrAc()
				{
								if (asr == 0)
								{
												asr = 1;
								}
								else if (asr == 1)
								{
												asr = 0;
								}
								AsrAyariDegis();
								ObscuredPrefs.SetInt("Asr", asr);
				}
				/// <summary>
				/// Called by the control-mode buttons with 0, 1 or 2; saves the choice so Awake
				/// restores it on the next load.
				/// </summary>
				public void OynamaSekliSec(int oynamaNumara)
				{

								oynamaSekli = oynamaNumara;

								ObscuredPrefs.SetInt("OynamaSekli", oynamaSekli);

								OynamaSekli();
				}
}
