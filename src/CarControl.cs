/*
 * Drives the player's car from on-screen or tilt input, shows its speed and tracks damage from
 * traffic hits. Awake finds the KMH text and damage image, and Start reads the stored steering
 * mode from ObscuredPrefs when mobile control is on. OynamaSekli then looks up the UI controllers,
 * so it must run after Start and before oyunBaslar is set, because Update feeds those controllers
 * to RCCCarControllerV2. An empty damage fill ends the game through GameController.
 */
using UnityEngine;
using TouchControlsKit;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CarControl : MonoBehaviour
{
     RCCCarControllerV2 carControl;
    RCCUIController gaz;
    RCCUIController fren;
    RCCUIController sag;
    RCCUIController sol;
    RCCUIController elFreni;

    /// <summary>
    /// Picks steering: 0 reads the Sag/Sol buttons, 1 uses device tilt, and 2 adds the
    /// steeringWheel axis to keyboard input.
    /// </summary>
    public int oynamaSekli = 0; // yonlendirme, sensor, normal
    
    public float carSpeed;
    public bool player; // player arac mi
    public float damageScoreAzal = 0.25f;
    
    private Text kmh;
    
    public bool oyunBaslar;

    private Image damageCarImage;
    private void Awake()
    {
        carControl = GetComponent<RCCCarControllerV2>();
        // Only the player car looks up HUD objects; on other cars kmh and damageCarImage stay
        // null.
        if (player)
        {
            kmh = GameObject.Find("KMH").GetComponent<Text>();
            damageCarImage = GameObject.Find("DamageCarImage").GetComponent<Image>();
        }
    }
    // Use this for initialization
    void Start()
    {
        if (carControl.mobileController)
        {
            oynamaSekli = ObscuredPrefs.GetInt("OynamaSekli");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (player)
        {
            if (carControl.mobileController && oyunBaslar)
            {
                ArabaControl();
            }
            
            ArabaHiz();
        }
    }

    

    void ArabaHiz()
    {
        carSpeed = carControl.speed;
        // The cast truncates, so 87.9 shows as 87.
        kmh.text = string.Empty + (int)carSpeed;
    }
    void OnCollisionEnter(Collision other)
    {
        if (player && other.gameObject.tag == "TrafficCar")
        {
            // With the default 0.25, a full bar drops to 0.5 and turns red after two hits, and
            // reaches 0 on the fourth.
            damageCarImage.fillAmount -= damageScoreAzal;
            if(damageCarImage.fillAmount <= 0.5f)
            {
                damageCarImage.color = Color.red;
            }
            if(damageCarImage.fillAmount == 0 && oyunBaslar)
            {
                GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().GameOver();
            }
        }
    }

    void ArabaControl()
    {
        carControl.gasInput = gaz.input;
        carControl.brakeInput = fren.input;
        if(elFreni.input>0.1f)
        {
            carControl.handbrakeInput = 1;
        }else
        if (elFreni.input < 0.9f)
        {
            carControl.handbrakeInput = 0;
        }
        if(oynamaSekli == 0)
        {
            // Right minus left, so pressing both buttons cancels to zero.
            carControl.steerInput = sag.input - sol.input;
            
        }else
        if (oynamaSekli == 1)
        {
            carControl.steerInput = Input.acceleration.x *2f;
        }
        else
        if (oynamaSekli == 2)
        {
            carControl.steerInput = TCKInput.GetAxis("steeringWheel", "Horizontal") + Input.GetAxis("Horizontal");
        }
    }

    public void RepairNow()
    {
        carControl.repairNow = true;
    }

    public void OynamaSekli()
    {
        if(player)
        {
            gaz = GameObject.Find("Gaz").GetComponent<RCCUIController>();
            fren = GameObject.Find("Fren").GetComponent<RCCUIController>();
            elFreni = GameObject.Find("ElFreni").GetComponent<RCCUIController>();
            // Sag and Sol are looked up only for button steering, the one mode that reads them.
            if (oynamaSekli == 0)
            {
                sag = GameObject.Find("Sag").GetComponent<RCCUIController>();
                sol = GameObject.Find("Sol").GetComponent<RCCUIController>();
            }
        }       
    }
}
