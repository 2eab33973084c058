/*
 * Drives the main menu: it switches between the main, level, truck and settings canvases, cycles
 * settings toggles, and lets the player browse and buy trucks with points. It also triggers ads
 * and opens external links. Its state lives in PlayerPrefs: the "Total_Points" balance,
 * "Selected_Truck", the "_Control", "_SoundFX" and "_Music" indices, and per-truck "_VehicleLockN"
 * ownership flags through PlayerPrefsX. Awake grants a first-run balance and Start restores
 * settings and the shown truck from those keys. The public methods are button handlers that keep
 * the shared active index and the visible UI in step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
    public GameObject LevelSelection_Canvas, MainMenu_Canvas, TruckSelection_Canvas, Settings_Canvas;
    public GameObject[] All_Scenes;
    public GameObject[] Controls;
    public GameObject[] SoundFX;
    public GameObject[] Music;
    /// <summary>
    /// Current positions in the Controls, SoundFX and Music toggle arrays; exactly one entry of
    /// each array is shown, and index 0 means sound effects on and music unmuted.
    /// </summary>
    public int iControls, iSoundFX, iMusic;
    public GameObject Canvas_camera;
    public GameObject Vehicle_Lock;
    public GameObject Vehicle_Select_Back;
    public GameObject[] Trucks;
    /// <summary>
    /// Prices are indexed in parallel with Trucks by active, so both arrays need the same length.
    /// </summary>
    public int[] _price;
    /// <summary>
    /// Index into Trucks of the vehicle currently displayed, which is not necessarily one the
    /// player owns.
    /// </summary>
    public int active;
    public Text price, money, VehicleSelectionMoney;
    public AudioSource bgSound, buttonSound;
    public GameObject Right_Button, Left_Button;
    public Animator anim;
    public GameObject RateDialog, AreYouSure_Dialog, Insufficient_Money, RateUsButton;
    public Text _message;
    private bool once;

    void OnEnable()
    {
        // Visit counter bumped on every enable. Example: on counts 1, 3 and 5 an Advertisement is
        // shown, and on counts 2, 5 and 8 an interstitial is preloaded, so count 5 does both.
        int num = PlayerPrefs.GetInt("Entered");
        num += 1;
        PlayerPrefs.SetInt("Entered", num);

        if (PlayerPrefs.GetInt("Entered") % 2 == 1)
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
        if (PlayerPrefs.GetInt("Entered") % 3 == 2)
        {
            AdmobAd.Instance().LoadInterstitialAd(false);
        }
    }
    void Awake()
    {
        if (PlayerPrefs.GetInt("rateopened") > 0)
        {
            RateUsButton.SetActive(false);
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // On the first run the "Paid" flag is still false, so the player gets a 250-point balance
        // once; later runs keep the saved total.
        if (!PlayerPrefsX.GetBool("Paid"))
        {
            PlayerPrefsX.SetBool("Paid", true);
            PlayerPrefs.SetInt("Total_Points", 250);
        }
        // Clears the loading overlay that LevelSelectionScript shows before changing scenes.
        LoadingScreen46.hide();
    }
    void Start()
    {
        AdmobAd.Instance().LoadInterstitialAd(true);
        if (PlayerPrefs.GetInt("rateopened") > 0)
        {
            RateDialog.SetActive(false);
        }
        if (PlayerPrefs.GetInt("_Music") > 0)
        {
            bgSound.mute = true;
        }

        VehicleSelectionMoney.text = "You Have " + PlayerPrefs.GetInt("Total_Points").ToString() + " points";


        // Restores the last selected truck and hides the Left button when it is the first one.
        active = PlayerPrefs.GetInt("Selected_Truck");
        Left_Button.SetActive(active > 0);
        for (int i = 0; i < Trucks.Length; i++)
        {
            Trucks[i].SetActive(false);

        }
        // Truck 0 is always marked owned, so there is always a usable vehicle.
        PlayerPrefsX.SetBool("_VehicleLock0", true);
        money.text = PlayerPrefs.GetInt("Total_Points").ToString();
        iControls = PlayerPrefs.GetInt("_Control");
        iSoundFX = PlayerPrefs.GetInt("_SoundFX");
        iMusic = PlayerPrefs.GetInt("_Music");
        // The saved indices must lie inside their arrays; the Settings_* handlers only ever write
        // values that wrap within bounds.
        Music[iMusic].SetActive(true);
        SoundFX[iSoundFX].SetActive(true);
        Controls[iControls].SetActive(true);

        Trucks[PlayerPrefs.GetInt("Selected_Truck")].SetActive(true);

        for (var i = 0; i < All_Scenes.Length; i++)
        {
            All_Scenes[i].SetActive(false);
        }
        // All scene objects are hidden, then only the first is shown.
        All_Scenes[0].SetActive(true);
    }
    void Update()
    {

    }
    void FixedUpdate()
    {

    }

    public void MainMenu_to_LevelSelection()
    {
        LoadingScreen46.show();
        // The canvases are switched right away, and the coroutine repeats the switch after three
        // seconds and then hides the loading overlay.
        StartCoroutine(Play_wait());
        MainMenu_Canvas.SetActive(false);

        LevelSelection_Canvas.SetActive(true);
        if (PlayerPrefs.GetInt("_SoundFX") < 1)
        {
            buttonSound.Play();
        }
        CameraFade.StartAlphaFade(new Color(0.1f, 1f, 1f), false, 0.35f, 0.0f);


        VehicleSelectionMoney.text = "You Have $ " + PlayerPrefs.GetInt("Total_Points").ToString();

    }
    public void LevelSelection_to_MainMenu()
    {

        VehicleSelectionMoney.text = "You Have $ " + PlayerPrefs.GetInt("Total_Points").ToString();
        if (PlayerPrefs.GetInt("_SoundFX") < 1)
        {
            buttonSound.Play();
        }
        LevelSelection_Canvas.SetActive(false);
        CameraFade.StartAlphaFade(new Color(0.1f, 1f, 1f), false, 0.35f, 0.0f);
        MainMenu_Canvas.SetActive(true);

    }
    public void MainMenu_to_TruckSelection()
    {
        if (PlayerPrefs.GetInt("_SoundFX") < 1)
        {
            buttonSound.Play();
        }
        MainMenu_Canvas.SetActive(false);
        CameraFade.StartAlphaFade(new Color(0.1f, 1f, 1f), false, 0.35f, 0.0f);
        // The menu camera object is turned off while the truck-selection canvas is showing.
        Canvas_camera.SetActive(false);

        TruckSelection_Canvas.SetActive(true);

    }
    public void TruckSelection_to_MainMenu()
    {
        if (PlayerPrefs.GetInt("_SoundFX") < 1)
        {
            buttonSound.Play();
        }
        TruckSelection_Canvas.SetActive(false);
        CameraFade.StartAlphaFade(new Color(0.1f, 1f, 1f), false, 0.35f, 0.0f);
        Canvas_camera.SetActive(true);
        // Whatever truck is on display when leaving is written as the selection.
        PlayerPrefs.SetInt("Selected_Truck", active);
        MainMenu_Canvas.SetActive(true);

    }
    public void MainMenu_to_Settings()
    {
        if (PlayerPrefs.GetInt("_SoundFX") < 1)
        {
            buttonSound.Play();
        }
        CameraFade.StartAlphaFade(new Color(0.1f, 1f, 1f), false, 0.35f, 0.0f);
        MainMenu_Canvas.SetActive(false);
        Settings_Canvas.SetActive(true);


    }
    public void Settings_to_MainMenu()
    {

        if (PlayerPrefs.GetInt("_SoundFX") < 1)
        {
            buttonSound.Play();
        }
        CameraFade.StartAlphaFade(new Color(0.1f, 1f, 1f), false, 0.35f, 0.0f);
        MainMenu_Canvas.SetActive(true);
        Settings_Canvas.SetActive(false);

    }
    public void Right_Click()
    {

        if (PlayerPrefs.GetInt("_SoundFX") < 1)
        {
            buttonSound.Play();
        }
        CameraFade.StartAlphaFade(new Color(0.1f, 1f, 1f), false, 0.2f, 0.0f);
        // Steps forward only when not already on the last truck. Example: with 3 trucks, active 1
        // becomes 2 and the Right button is then hidden.
        if (active < (Trucks.Length - 1))
        {
            for (int i = 0; i < Trucks.Length; i++)
            {
                Trucks[i].SetActive(false);
            }
            active += 1;
            Trucks[active].SetActive(true);
            Left_Button.SetActive(true);
        }
        if (active == (Trucks.Length - 1))
        {
            Right_Button.SetActive(false);
        }
        else
        {
            Left_Button.SetActive(true);
        }
        bool _lock = false;
        // A true "_VehicleLockN" flag means owned: the truck is selected at once and labelled
        // "Own". Otherwise its price and the lock overlay are shown.
        _lock = PlayerPrefsX.GetBool("_VehicleLock" + active.ToString());
        if (_lock == true)
        {
            Vehicle_Lock.SetActive(false);
            Vehicle_Select_Back.SetActive(true);
            price.text = "Own";
            PlayerPrefs.SetInt("Selected_Truck", active);
        }
        else
        {
            price.text = "Price: " + _price[active];
            Vehicle_Lock.SetActive(true);
            Vehicle_Select_Back.SetActive(false);
        }
    }
    public void Left_Click()
    {
        if (PlayerPrefs.GetInt("_SoundFX") < 1)
        {
            buttonSound.Play();
        }
        CameraFade.StartAlphaFade(new Color(0.1f, 1f, 1f), false, 0.2f, 0.0f);
        // Mirror of Right_Click: from active 1 it moves to 0, which hides the Left button.
        if (active > 0)
        {
            for (int i = 0; i < Trucks.Length; i++)
            {
                Trucks[i].SetActive(false);
            }
            Right_Button.SetActive(true);
            active -= 1;
            Trucks[active].SetActive(true);
        }
        if (active < 1)
        {
            Left_Button.SetActive(false);
        }
        else
        {
            Right_Button.SetActive(true);
        }
        bool _lock = false;
        // The same ownership check as Right_Click: an owned truck becomes the selection
        // immediately.
        _lock = PlayerPrefsX.GetBool("_VehicleLock" + active.ToString());
        if (_lock == true)
        {
            price.text = "Own";
            Vehicle_Lock.SetActive(false);
            Vehicle_Select_Back.SetActive(true);
            PlayerPrefs.SetInt("Selected_Truck", active);
        }
        else
        {
            price.text = "Price: " + _price[active];
            Vehicle_Lock.SetActive(true);
            Vehicle_Select_Back.SetActive(false);
        }
    }
    public void Settings_Control()
    {
        if (PlayerPrefs.GetInt("_SoundFX") < 1)
        {
            buttonSound.Play();
        }
        for (int i = 0; i < Controls.Length; i++)
        {
            Controls[i].SetActive(false);
        }
        // Cycles through the entries and wraps: with two entries the index goes 0, 1, 0.
        if (iControls < Controls.Length - 1)
        {
            iControls += 1;
            Controls[iControls].SetActive(true);
        }
        else
        {
            iControls = 0;
            Controls[iControls].SetActive(true);
        }
        PlayerPrefs.SetInt("_Control", iControls);
    }
    public void Settings_SoundFX()
    {
        if (PlayerPrefs.GetInt("_SoundFX") < 1)
        {
            buttonSound.Play();
        }
        for (int i = 0; i < SoundFX.Length; i++)
        {
            SoundFX[i].SetActive(false);
        }
        if (iSoundFX < SoundFX.Length - 1)
        {
            iSoundFX += 1;
            SoundFX[iSoundFX].SetActive(true);
        }
        else
        {
            iSoundFX = 0;
            SoundFX[iSoundFX].SetActive(true);
        }
        // The new index takes effect at once, since every handler reads "_SoundFX" from
        // PlayerPrefs before playing its sound.
        PlayerPrefs.SetInt("_SoundFX", iSoundFX);
    }
    public void Settings_Music()
    {
        if (PlayerPrefs.GetInt("_SoundFX") < 1)
        {
            buttonSound.Play();
        }
        for (int i = 0; i < Music.Length; i++)
        {
            Music[i].SetActive(false);
        }
        if (iMusic < Music.Length - 1)
        {
            iMusic += 1;
            Music[iMusic].SetActive(true);
        }
        else
        {
            iMusic = 0;
            Music[iMusic].SetActive(true);
        }
        PlayerPrefs.SetInt("_Music", iMusic);
        // A music index above 0 mutes the background track, and index 0 unmutes it.
        if (PlayerPrefs.GetInt("_Music") > 0)
        {
            bgSound.mute = true;
        }
        if (PlayerPrefs.GetInt("_Music") < 1)
        {
            bgSound.mute = false;
        }
    }
    public void FBLike()
    {
        Application.OpenURL("https://social.example/samplegamepage");
    }

    public void Vehicle_Lock_Click()
    {
        bool _lock = false;

        _lock = PlayerPrefsX.GetBool("_VehicleLock" + active.ToString());


        // Only checks affordability and opens a dialog; the actual purchase happens in
        // Vehicle_Lock_Click_YES.
        if (PlayerPrefs.GetInt("Total_Points") >= _price[active])
        {
            AreYouSure_Dialog.SetActive(true);
        }
        else
        {
            Insufficient_Money.SetActive(true);
        }

    }
    public void Vehicle_Lock_Click_YES()
    {
        Vehicle_Lock.SetActive(false);
        Vehicle_Select_Back.SetActive(true);

        // Deducts the price of the truck on display and marks it owned, so later browsing shows it
        // as "Own".
        PlayerPrefs.SetInt("Total_Points", PlayerPrefs.GetInt("Total_Points") - _price[active]);
        PlayerPrefsX.SetBool("_VehicleLock" + active.ToString(), true);
        // Unlike Start, this writes the balance with a "$ " prefix.
        money.text = "$ " + PlayerPrefs.GetInt("Total_Points").ToString();
        VehicleSelectionMoney.text = "You Have $ " + PlayerPrefs.GetInt("Total_Points").ToString();
        AreYouSure_Dialog.SetActive(false);


    }
    public void Vehicle_Lock_Click_NO()
    {
        AreYouSure_Dialog.SetActive(false);

    }
    public void More()
    {
        if (PlayerPrefs.GetInt("_SoundFX") < 1)
        {
            buttonSound.Play();
        }
        Application.OpenURL("https://store.example/apps/developer?id=Sample+Games");
    }
    public void Insufficient_OK()
    {
        Insufficient_Money.SetActive(false);
    }
    IEnumerator Play_wait()
    {
        // WaitForSeconds runs on scaled time, so a time scale of zero would stall this switch.
        yield return new WaitForSeconds(3);
        MainMenu_Canvas.SetActive(false);

        LevelSelection_Canvas.SetActive(true);
        LoadingScreen46.hide();
    }
    public void AdTestButton()
    {
        AdmobAd.Instance().LoadInterstitialAd(false);
        // Loads the interstitial and asks to show it straight away, then also shows an
        // Advertisement.
        AdmobAd.Instance().ShowInterstitialAd();
        UnityEngine.Advertisements.Advertisement.Show();

        Debug.Log("AdLaunched");
    }
    public void RateUs()
    {
        // Any positive value hides both the rate dialog and the rate button on the next Awake and
        // Start.
        PlayerPrefs.SetInt("rateopened", 3);
        Application.OpenURL("https://store.example/apps/details?id=com.example.bussimulator2016");
        RateUsButton.SetActive(false);
    }
}
